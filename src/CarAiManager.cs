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



	RaycastHit hit, hit2, hit3;
		// Rays go right, left, then center, 30 units each; each is cast and checked on its own, so
		// a ray that meets a player pauses the car whatever the others meet.
		bool rightHit = Physics.Raycast (rightPoint.position, rightPoint.forward, out hit2, 30);
		bool leftHit = Physics.Raycast (leftPoint.position, leftPoint.forward, out hit, 30);
		bool centerHit = Physics.Raycast (centerPoint.position, centerPoint.forward, out hit3, 30);
		if (rightHit) {
				// A hit on anything not named as a player neither pauses nor resumes, so the tween
				// keeps its current state.
				if (hit2.collider.name == "FighterPlayer" || hit2.collider.name == "VehiclePlayer") {
					hoMoveManager.Pause();
				}
		}
		if (leftHit) {
				if (hit.collider.name == "FighterPlayer" || hit.collider.name == "VehiclePlayer") {
					hoMoveManager.Pause();
				}
		}
		if (centerHit) {
				if (hit3.collider.name == "FighterPlayer" || hit3.collider.name == "VehiclePlayer") {
					hoMoveManager.Pause();
				}
		}
		if (!rightHit && !leftHit && !centerHit) {
				// Resume runs only when all three rays miss.
				hoMoveManager.Resume();
		}
	
	}
}
