using UnityEngine;
using System.Collections;

public class SimpleCarManager : MonoBehaviour
{
	public PathManager pathManager;
	/// <summary>
	/// The waypoints.
	/// </summary>
	private Transform[] wayPoints;


	/// <summary>
	/// The agent.
	/// </summary>
	[SerializeField]
	private NavMeshAgent agent;


	/// <summary>
	/// The index of the current.
	/// </summary>
	[SerializeField]
	private int currentIndex;

	/// <summary>
	/// The target position.
	/// </summary>
	private Vector3 targetPos;
	private bool IsSet;

	// Use this for initialization
	void Start ()
	{
		wayPoints = pathManager.waypoints;
		StartCoroutine(CheckCarNextPoint());
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void MoveToNextPoint ()
	{

				// Past the last waypoint the index wraps to 0, so with 4 waypoints index 3 goes to
				// 0 and the route loops.
				if (currentIndex >= wayPoints.Length - 1) {
						currentIndex = 0;
				} else {
						currentIndex++;
				}

				targetPos = wayPoints [currentIndex].position;		
				agent.SetDestination (targetPos);
		}

		IEnumerator CheckCarNextPoint ()
		{
				yield return new WaitForSeconds (0.5f);

				// IsSet blocks a second advance for 1.5 seconds while the car is still near the
				// point it just left.
				if (agent.remainingDistance <= 2.0f && !IsSet) {
						IsSet = true;
						MoveToNextPoint ();		
						StartCoroutine (WaitToSet ());
				}


		StopCoroutine (CheckCarNextPoint ());
				// Starting a fresh copy here repeats the check every half second.
				StartCoroutine (CheckCarNextPoint ());
		}

		IEnumerator WaitToSet ()
		{
				yield return new WaitForSeconds (1.5f);
				IsSet = false;
				StopCoroutine (WaitToSet ());
		}




}
