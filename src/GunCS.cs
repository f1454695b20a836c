using UnityEngine;

/// <summary>
/// The player's guns: shows the weapon of the chosen slot and, while firing, shoots along its forward.
/// </summary>
public class GunCS : MonoBehaviour {

    public GameObject[] weapons;
    public float range = 50f;
    public float fireInterval = 0.2f;

    private bool isFiring;
    private float nextFire;

    /// <summary>
    /// A slot past the array hides every weapon.
    /// </summary>
    public void SelectWeapon(int slot)
    {
        for (int i = 0; i < weapons.Length; i++)
            weapons[i].SetActive(i == slot);
    }

    public void shoot(bool fire)
    {
        isFiring = fire;
    }

    void Update () {
        if (!isFiring || Time.time < nextFire)
            return;
        nextFire = Time.time + fireInterval;
        Debug.Log("Gun fired");
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            Gangster gangster = hit.collider.GetComponent<Gangster>();
            if (gangster)
                gangster.hitMe();
        }
    }
}
