/*
 * Patrols a NavMeshAgent back and forth along a path's waypoints. A CheckForNextPoint loop wakes
 * every three seconds. When the agent is within 2 units of its destination and no step is pending,
 * it moves the index one step and sets the new destination. WaitToSet then blocks another step for
 * four seconds. The loop is started from Start and from each OnEnable, and stopped by name in
 * OnDisable.
 */
using UnityEngine;
using System.Collections;

public class SimpleMoveManager : MonoBehaviour {
	public PathManager pathManager; //Path Manager Script
	private Transform[] wayPoints; //Waypoints
	[SerializeField]
	private int currentIndex; //default index at start
	public NavMeshAgent agent;   //Nav Mesh Agent
	private Vector3 targetPos; //Target Position
	public Animator anim;
	private bool IsBack;
	private bool IsSet;

	void OnEnable(){
        OnStartInit();
	}

    private void OnStartInit()
    {
        SetAnimation();
        StartCoroutine("CheckForNextPoint");
    }

    // Use this for initialization
    void Start () {
		wayPoints = pathManager.waypoints; //assign waypoints to our transform
        OnStartInit();

    }
	
	// Update is called once per frame
	void Update () {
		
	}

	private void MoveToNextPoint(){
		Debug.Log("next point called");
        // With 3 waypoints, index 2 sets IsBack and steps to 1, and index 0 clears it and steps to
        // 1. In between, the flag keeps the current direction, giving 0,1,2,1,0,...
        if (currentIndex >= wayPoints.Length - 1 ) {
			IsBack = true;
		} 
		if(currentIndex <= 0) {
			IsBack = false;
		}
		if(IsBack){
			currentIndex--;
            Debug.Log("Return Back");
        }
		else {
			currentIndex++;
            Debug.Log("Move Forward");
        }
        Debug.Log("Current Index : "+ currentIndex + "Length is : "+ wayPoints.Length);

		targetPos = wayPoints [currentIndex].position;
		agent.SetDestination(targetPos);
        SetAnimation();

    }

	private IEnumerator CheckForNextPoint(){
		Debug.Log("Moving Object is : " + transform.parent.transform.name + " at position : "+ transform.position);
		yield return new WaitForSeconds(3);
		// IsSet stays true for four seconds after a step, so one arrival yields only one step even
		// though the check repeats.
		if (agent.remainingDistance <= 2f && !IsSet) {
            IsSet = true;
			MoveToNextPoint();
            StartCoroutine(WaitToSet());
		}
        StopCoroutine(CheckForNextPoint());
        // The loop restarts itself by name so that OnDisable can stop it by the same name.
        StartCoroutine("CheckForNextPoint");
	}

    private IEnumerator WaitToSet()
    {
        yield return new WaitForSeconds(4f);
        IsSet = false;
        StopCoroutine(WaitToSet());
    }

    void OnDisable()
    {
        // Started by name, so the running loops are stopped by name.
        StopCoroutine("CheckForNextPoint");
    }

	/// <summary>
	/// Puts the animator in melee, non-combat mode with MeleeType 0. This runs at start and after
	/// every step.
	/// </summary>
	void SetAnimation(){

        anim.SetBool("CombatMode", false);
    anim.SetBool("Melee", true);
    anim.SetFloat("MeleeType", 0f);
	}
}
