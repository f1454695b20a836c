/*
 * Ends flight when this object's collider touches a Floor or Roof collider, by setting the flying
 * manager's shared state to EndFly. Stay and exit only log.
 */
using UnityEngine;

public class ClimbManager : MonoBehaviour {

    public FlyingManager flyingManager;

    void OnCollisionEnter(Collision other) {
        if(other.gameObject.tag == "Floor" || other.gameObject.tag == "Roof")
        {
            flyingManager.SetState(State.EndFly);
        }
    }

    void OnCollisionStay(Collision other) {
        Debug.Log("Collision Stay...");
    }
    void OnCollisionExit(Collision other) {
        Debug.Log("Collision Exit...");
    }
}
