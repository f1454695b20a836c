using UnityEngine;


/// <summary>
/// Holds inspector values only; both callbacks are empty.
/// </summary>
public class TestEdit : MonoBehaviour {

	public bool IsHide;
    public bool IsDisable;
    public float fadeValue;

    public Color someColor = Color.white;

      	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
