using UnityEngine;

/// <summary>
/// Removes this effect object waitTime seconds after it starts.
/// </summary>
public class EffectDestroyer : MonoBehaviour {

    [SerializeField]
    private float waitTime;

	// Use this for initialization
	void Start () {
        Destroy(gameObject, waitTime);
	}
}
