using UnityEngine;

public class CarAiManager : MonoBehaviour
{

	/// <summary>
	/// The center point.
	/// </summary>
	[SerializeField]
	private Transform centerPoint;

	/// <summary>
	/// The left point.
	/// </summary>
	[SerializeField]
	private Transform leftPoint;

	/// <summary>
	/// The right point.
	/// </summary>
	[SerializeField]
	private Transform rightPoint;

	
	[SerializeField]
	private hoMove hoMoveManager; 
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

		Debug.DrawRay (centerPoint.position, centerPoint.forward, Color.green);
		Debug.DrawRay (leftPoint.position, leftPoint.forward, Color.green);
		Debug.DrawRay (rightPoint.position, rightPoint.forward, Color.green);



	RaycastHit hit, hit2;
		// Rays go right, left, then center, 30 units each; each later ray is cast only if the
		// earlier ones hit nothing.
		if (Physics.Raycast (rightPoint.position, rightPoint.forward, out hit2, 30)) {
				// A hit on anything not named as a player neither pauses nor resumes, so the tween
				// keeps its current state.
				if (hit2.collider.name == "FighterPlayer" || hit2.collider.name == "VehiclePlayer") {
					hoMoveManager.Pause();
				}
		} else if (Physics.Raycast (leftPoint.position, leftPoint.forward, out hit, 30)) {
				if (hit.collider.name == "FighterPlayer" || hit.collider.name == "VehiclePlayer") {
					hoMoveManager.Pause();
				}
		} else if (Physics.Raycast (centerPoint.position, centerPoint.forward, out hit2, 30)) {
				if (hit2.collider.name == "FighterPlayer" || hit2.collider.name == "VehiclePlayer") {
					hoMoveManager.Pause();
				}
		} else {
				// Resume runs only when all three rays miss.
				hoMoveManager.Resume();
		}
	
	}
}
