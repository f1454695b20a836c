using UnityEngine;

/// <summary>
/// The player's health bar: its x scale is the health left.
/// </summary>
public class EnemyLocator : MonoBehaviour {

    public GameObject healthBar;

    public void updateBarValue(float v)
    {
        if (!healthBar)
            return;
        Vector3 scale = healthBar.transform.localScale;
        scale.x = v;
        healthBar.transform.localScale = scale;
    }

    public void DestroyHealthBar()
    {
        Destroy(healthBar);
    }
}
