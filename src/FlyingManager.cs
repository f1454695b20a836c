/*
 * Drives the player's fly-and-climb cycle through one static phase shared by every instance of
 * this component. Tag checks show the component sitting on foot and hand objects as well. Hitting
 * a Building ends flight (EndFly). Update turns EndFly into Climbing by setting the climb
 * animation. A foot landing on Floor or Roof, or a hand reaching a Roof trigger, sets EndClimb.
 * Update then restores controls, navigation and UI and returns to Normal. Collisions also track
 * whether a foot is on a roof and turn the player to face the building face it struck.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Phases, in the order this class steps through them: Flying, then EndFly, then Climbing, then
/// EndClimb, then Normal.
/// </summary>
public enum State {Flying, Normal, EndFly, Climbing, EndClimb};

public class FlyingManager : MonoBehaviour {
	
	public Animator playerAnimator;
	public Transform playerTransform;
	public bool isStartClimb;
	public CharacterController playerController;
	public UnityEngine.NavMeshAgent navMeshAgent;

    /// <summary>
    /// Static, so all instances read and write one phase. SetState and GetState go through this
    /// same value.
    /// </summary>
    public static State playerCurrentState;
	private PlayerCtrl playerCtrl;
	private RaycastHit hitInfo;
	private float distanceFromGround;
	private bool isClimbUp, isClimbDown, isNormal;
	private GameObject player;
    private GameObject playerCam;

	State currentState;
	HitDirection directionHit;
	/// <summary>
	/// The face of the struck object's transform that the ray's hit normal matched. None when no
	/// axis matches.
	/// </summary>
	private enum HitDirection{
		None = 0, Top = 1, Bottom = 2, Forward = 3, Back = 4, Left = 5, Right = 6

	}

	public void OnJoyStickMoveStart(){
	}

	public void OnJoyStickMove(){
		// Logs the joystick's vertical axis only while the phase is EndFly.
		if(playerCurrentState == State.EndFly){
			Debug.Log("Move Values : "+ ETCInput.GetAxis("Vertical"));
		}
	}
	public void OnJoyStickMoveEnd(){

	}

	// Use this for initialization
	void Start () {
		playerCtrl = FindObjectOfType<PlayerCtrl>();
        // Each instance's Start resets the shared phase to Normal.
        playerCurrentState = State.Normal;

        player = GameObject.Find("Fighter Player");
        playerCam = GameObject.FindGameObjectWithTag("PlayerCam");
	}

    // Update is called once per frame
    void Update()
    {

        // EndFly and EndClimb each last one frame. Whichever instance updates first performs the
        // transition, and the others then see the next phase.
        if (playerCurrentState == State.Flying)
        {
            // Hides the camera-rotate control for the whole flight.
            FindObjectOfType<UIManager>().rotateCamera.SetActive(false);
        }
        else if (playerCurrentState == State.EndFly)
        {
            playerAnimator.SetBool("Fly", false);
            // Switches the animator from flying to climbing with ClimbType 2, and flags input as
            // climbing before the phase becomes Climbing.
            playerAnimator.SetBool("isClimbing", true);
            playerAnimator.SetFloat("ClimbType", 2);
            PlayerInputCtrl.isClimbing = true;
            playerCurrentState = State.Climbing;
        }

        else if (playerCurrentState == State.EndClimb)
        {
            Debug.Log("Goes normal...");

            FindObjectOfType<UIManager>().rotateCamera.SetActive(true);
            playerCurrentState = State.Normal;
            PlayerInputCtrl.isClimbing = false;
            playerAnimator.SetBool("isClimbing", false);
            // Hands movement back to the nav agent and character controller, and turns off this
            // object's sphere collider.
            navMeshAgent.enabled = true;

                playerController.enabled = true;
                GetComponent<SphereCollider>().enabled = false;
                FindObjectOfType<PlayerInputCtrl>().playerUIController.SetActive(true);
                StartCoroutine(Wait());
        }
    }


    /// <summary>
    /// After one second Update has already set Normal, so this only changes a phase that was set to
    /// EndClimb again within that second.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        // A state set since then (a new flight) is kept.
        if (FlyingManager.playerCurrentState == State.EndClimb)
            FlyingManager.playerCurrentState = State.Normal;
        StopCoroutine(Wait());
    }

	/// <summary>
	/// A Building hit turns off motion blur, clears the rope flags, and turns the player toward the
	/// face that was hit. Flight only ends if the phase is Flying; then RopeRay is told too.
	/// </summary>
	void OnCollisionEnter(Collision other) {
        
        if (other.collider.tag == "Building"){
			Debug.Log("Collide with Building..");
            FindObjectOfType<RopeRay>().motionBlurEffect.blurAmount = 0;
            FindObjectOfType<RopeRay>().motionBlurEffect.enabled = false;
            GameObject.FindGameObjectWithTag("PlayerCam").GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
			// ReturnDirection also rotates playerTransform, even when the player is not flying.
			directionHit = ReturnDirection(other.gameObject, gameObject);
            Debug.Log("Direction Hit : "+directionHit);
            PlayerInputCtrl.isRope = false;
			RopeController.isRopeCreated = false;
			if(playerCurrentState == State.Flying){
				playerCurrentState = State.EndFly;
				FindObjectOfType<RopeRay>().EndFlying();
			}
		}
		else if(other.gameObject.tag == "Floor" && gameObject.tag == "Foot" ){
            Debug.Log("Other Name : " + other.gameObject.name + " Other Tag : " + other.gameObject.tag);
           
            // A foot touching Floor ends a climb and also ends any jump in progress.
            if (playerCurrentState == State.Climbing){
                Debug.Log("Floor + foot collision + climbEnd call");
                playerCurrentState = State.EndClimb;
            }

            // Checked because Start may have found no PlayerCtrl in the scene.
            if (playerCtrl && playerCtrl.isJump) {
				playerCtrl.JumpResponse(false);
			}
		}
	}
	
	void OnCollisionStay(Collision other) {
        // Foot objects return early, so only other parts end a flight by resting against a
        // building.
        if (this.tag == "Foot" )return;
		if (other.collider.tag == "Building" && playerCurrentState == State.Flying) {
            PlayerInputCtrl.isRope = false;

            RopeController.isRopeCreated = false;
            if(playerCurrentState == State.Flying){
			playerCurrentState = State.EndFly;
            }
    	}
    } 
	
    void OnCollisionExit(Collision other) {
		if(other.collider.tag == "Building"){
			
		}
    }


	/// <summary>
	/// Declared as IEnumerator, so Unity runs it as a coroutine and the hand branch can wait
	/// between climb steps.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other) {
        if (other.tag == "Roof" && gameObject.tag == "Foot")
        {
            PlayerCtrl.IsOnRoof = true;
        }
       
        if (other.gameObject.tag == "Roof" && playerCurrentState == State.Climbing){
            // Hides the roof trigger so it cannot fire again during the sequence. It then plays
            // Climbed, waits 1 s, leaves the climb and sets EndClimb, waits 1 s more, re-enables
            // movement and shows the roof again.
            if (gameObject.tag == "RHand" || gameObject.tag == "LHand"){
                print("With Roof...");
                other.gameObject.SetActive(false);
                PlayerInputCtrl.isClimbing = false;
                playerAnimator.SetFloat("ClimbType", 0);
                Animator anim = GetComponentInParent<Animator>();
                anim.SetTrigger("Climbed");
                playerCtrl.SetClimbedValue();
                yield return new WaitForSeconds(1f);
                anim.SetBool("isClimbing", false);
                // Update picks up EndClimb on its next frame and restores UI and camera. The steps
                // after the second wait repeat part of that restore.
                playerCurrentState = State.EndClimb;
                yield return new WaitForSeconds(1f);

                navMeshAgent.enabled = true;
                playerController.enabled = true;
                GetComponent<SphereCollider>().enabled = false;
                anim.ResetTrigger("Climbed");
                other.gameObject.SetActive(true);
               
            }
        }
        // A foot inside a Roof trigger ends the climb at once, with no delay.
        if (other.gameObject.tag == "Roof" && gameObject.tag == "Foot" && playerCurrentState == State.Climbing){
            playerCurrentState = State.EndClimb;
        }
    }
	void OnTriggerStay(Collider other) {
        // Refreshed on every physics step while a foot stays inside the roof, and cleared on exit.
        if (other.tag == "Roof" && gameObject.tag == "Foot")
        {
            PlayerCtrl.IsOnRoof = true;
        }

    }
	void OnTriggerExit(Collider other) {
        if (other.tag == "Roof" && gameObject.tag == "Foot")
        {
            Debug.Log("Exit from Roof");
            PlayerCtrl.IsOnRoof = false;
        }
    }


	/// <summary>
	/// Casts a ray from hitObj toward obj's centre, then compares the hit normal, passed through
	/// the hit object's TransformDirection, with that transform's six axes. Vector3 == allows only
	/// tiny differences, and the last match wins. Direction stays None if the ray misses, hitObj
	/// has no Collider, or no axis matches.
	/// </summary>
	HitDirection ReturnDirection(GameObject obj, GameObject hitObj){

		HitDirection direction = HitDirection.None;
		RaycastHit hitObjs;
		Vector3 targetDirection = (obj.transform.position- hitObj.transform.position).normalized ;
        Debug.Log("Direction : " + targetDirection);
		transform.InverseTransformVector(targetDirection);
        Debug.DrawRay(hitObj.transform.position, targetDirection, Color.blue); 
		Ray ray = new Ray(hitObj.transform.position, targetDirection);

        if (Physics.Raycast(ray, out hitObjs)){
           Debug.Log("Hit with : " + hitObjs.transform.name);
            if (hitObj.GetComponent<Collider>() != null) {
				Vector3 normalVector = hitObjs.normal;
				normalVector = hitObjs.transform.TransformDirection(normalVector);

				if(normalVector == hitObjs.transform.up) direction = HitDirection.Top;
				if(normalVector == -hitObjs.transform.up) direction = HitDirection.Bottom;

				if(normalVector == hitObjs.transform.right) direction = HitDirection.Right;
				if(normalVector == -hitObjs.transform.right) direction = HitDirection.Left;

				if(normalVector == hitObjs.transform.forward) direction = HitDirection.Forward;
				if(normalVector == -hitObjs.transform.forward) direction = HitDirection.Back;
                SetPlayerDirection(direction);
			}
		}
		return direction;
	}

	/// <summary>
	/// Sets a fixed world yaw: Left gives 90, Right gives -90, Forward gives 180, Back gives 0.
	/// Top, Bottom and None leave the rotation as it is.
	/// </summary>
	void SetPlayerDirection(HitDirection _directionHit){
        Debug.Log("Set to : " + _directionHit);
		if(_directionHit == HitDirection.Left){
			 playerTransform.rotation = Quaternion.Euler(0, 90, 0);
		}else if(_directionHit == HitDirection.Right){
			playerTransform.rotation = Quaternion.Euler(0, -90, 0);
		}else if(_directionHit == HitDirection.Forward){
			playerTransform.rotation = Quaternion.Euler(0, 180, 0);
		}else if(_directionHit == HitDirection.Back){
			playerTransform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}
	    /// <summary>
	    /// Instance accessors over the static phase, so every instance returns and sets the same
	    /// value.
	    /// </summary>
	    public void SetState(State state)
    {
        playerCurrentState = state;
    }
    public State GetState()
    {
        return playerCurrentState;
    }
}
