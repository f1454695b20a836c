/*
 * Starts the helicopter's path movement when asked to fly, by handing pathManager to the hoMove
 * mover and calling StartMove. When not flying it only logs.
 */
using UnityEngine;

public class HeliFlyManager : MonoBehaviour {

    [SerializeField]
    private hoMove pathhoMove;
    [SerializeField]
    private PathManager pathManager;


	// Use this for initialization
	void Start () {
	}


    public void SetPathToFly(bool isFly)
    {
        Debug.Log("Set Path to Fly called...");
        if (isFly)
        {
            // The path is assigned first, so the mover starts on this path.
            pathhoMove.pathContainer = pathManager;
            pathhoMove.StartMove();
        }
        else
        {
            Debug.Log("Inside Don't fly Heli...");
        }
    }
}
