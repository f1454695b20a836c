using UnityEngine;
using System.Collections;

public class GenericController : MonoBehaviour
{
	/// <summary>
	/// The is alerted.
	/// </summary>
	public bool IsAlerted;

	/// <summary>
	/// The gangster manager.
	/// </summary>
	public Gangster  gangsterManager;

	/// <summary>
	/// The simpleManager script ref.
	/// </summary>
	public SimpleMoveManager simpleMoveManaer;

	// Use this for initialization
	void Start ()
	{
		gangsterManager.enabled = false;
		simpleMoveManaer.enabled = true;
		StartCoroutine (CheckForAlert ());

	}

	/// <summary>
	/// Checks for alert.
	/// </summary>
	/// <returns>The for alert.</returns>
	IEnumerator CheckForAlert ()
	{

		// Every 2 seconds the enabled scripts follow IsAlerted, so a change made elsewhere takes
		// effect within 2 seconds.
		if (IsAlerted) {
						simpleMoveManaer.enabled = false;
						gangsterManager.enabled = true;
				} else {
						simpleMoveManaer.enabled = true;
						gangsterManager.enabled = false;
				}


		yield return new WaitForSeconds(2);
		StopCoroutine (CheckForAlert ());
		StartCoroutine (CheckForAlert ());
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter (Collider other)
	{

		// Switches at once instead of waiting for the poll; setting IsAlerted keeps the next poll
		// from switching back.
		if (other.gameObject.tag.Equals("Player") || other.gameObject.tag.Equals("FighterPlayer")) 
		    {
						simpleMoveManaer.enabled = false;
						gangsterManager.enabled = true;
						IsAlerted = true;			
						// Runs on every matching trigger entry, not only the first.
						gangsterManager.hitMe();
		                gangsterManager.Alerted = true;
				}

	}




}
