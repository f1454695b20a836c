using UnityEngine;

/// <summary>
/// The rope's state, shared by the player, flight and rope scripts.
/// </summary>
public class RopeController : MonoBehaviour {

    public static bool isRopeCreated;
}
