/*
 * Places a climbing character's hands and feet on a wall through Animator IK. While the Animator
 * bool "isClimbing" is true, FixedUpdate casts a ray from each of four origin objects along its
 * forward axis, saves each accepted hit point and sets that limb's flag. OnAnimatorIK then reads
 * those flags and points to set IK goals. Update only draws the same rays for debugging. Start
 * must cache the bone transforms before any of this runs.
 */
using UnityEngine;

public class ClimbIKManager : MonoBehaviour {

	#region Test Vars
	[SerializeField]
	private Vector3 playerOffset;
	[SerializeField]
	private Transform lfTarget;
	[SerializeField]
	private Transform rfTarget;
	[SerializeField]
	private Transform lhTarget;
	[SerializeField]
	private Transform rhTarget;
	[SerializeField]
	private Transform lKnee;
	[SerializeField]
	private Transform rKnee;
	[SerializeField]
	private Transform lElbo;
	[SerializeField]
	private Transform rElbo;
	[SerializeField]
	[Range(0,1)]
	private float ikWeight;
	[SerializeField]
	private Animator anim;
	[SerializeField]
	private NavMeshAgent agent;
	[SerializeField]
	private CharacterController playerController;
	[SerializeField]
	private GameObject leftObj;
	[SerializeField]
	private GameObject rightObj;
	#endregion
	
	#region RayCast For IK
	[SerializeField]
	[Header("RayCast Setup for IK")]
	[Space]
	private bool isUseIK;
	[SerializeField]
	private bool isLHIK;
	[SerializeField]
	private bool isRHIK;
	[SerializeField]
	private bool isLFIK;
	[SerializeField]
	private bool isRFIK;

	[SerializeField]
	private GameObject lHRay;
	[SerializeField]
	private GameObject rHRay;
	[SerializeField]
	private GameObject lFRay;
	[SerializeField]
	private GameObject rFRay;

	private Transform lhBone;
	private Transform rhBone;
	private Transform lfBone;
	private Transform rfBone;

	private Vector3 lFPos;
	private Vector3 rFPos;
	private Quaternion lFRot;
	private Quaternion rFRot;

	private GameObject lObj; 
	private GameObject rObj; 

	private float lFootWeight = 0;
	private float rFootWeight = 0;
	#endregion

	private bool isFirstTime;

	void Start () {
		
		#region for test
		// The two instances are spawned at the world origin with no rotation and kept in lObj and
		// rObj.
		lObj = Instantiate(leftObj,new Vector3(0f,0f,0f),Quaternion.identity);
		rObj = Instantiate(rightObj,new Vector3(0f,0f,0f),Quaternion.identity);
		#endregion

		// GetBoneTransform needs a humanoid avatar, and the bones are looked up once here.
		lhBone = anim.GetBoneTransform(HumanBodyBones.LeftHand);
		rhBone = anim.GetBoneTransform(HumanBodyBones.RightHand);
		lfBone = anim.GetBoneTransform(HumanBodyBones.LeftFoot);
		rfBone = anim.GetBoneTransform(HumanBodyBones.RightFoot);
	}
	
	// Update is called once per frame
	void Update () {
		// The rays are drawn only while climbing, which matches the gate in FixedUpdate.
		if(!anim.GetBool("isClimbing")){
			return;
		}

		Debug.DrawRay(lHRay.transform.position,lHRay.transform.forward,Color.red);
		Debug.DrawRay(rHRay.transform.position,rHRay.transform.forward,Color.red);
		Debug.DrawRay(lFRay.transform.position,lFRay.transform.forward,Color.green);
		Debug.DrawRay(rFRay.transform.position,rFRay.transform.forward,Color.green);

	}

	void FixedUpdate(){
		if(!anim.GetBool("isClimbing")){
			return;
		}
		

		RaycastHit hit;

		// A Building hit within 2.5 units moves the character +8 on world z only the first time.
		// For example, z = 3 becomes 11 and isFirstTime turns true. Later hits write the current
		// position back, leaving it unchanged.
		if(Physics.Raycast(transform.position,transform.forward,out hit,2.5f)){
			if(hit.collider.tag == "Building"){
				Debug.Log("T Before : "+transform.position.ToString());
				playerOffset = transform.position;
				if(!isFirstTime){
					Debug.Log("Before : "+playerOffset.ToString());
					isFirstTime = true;
					playerOffset.z += 8f;
					Debug.Log("After : "+playerOffset.ToString());
				}

				transform.position = playerOffset;
				Debug.Log("T After : "+transform.position.ToString());
				
			}
		}

		#region LeftHand IK
		Vector3 lHBonePos = lhBone.TransformPoint(Vector3.zero);
		Vector3 rHBonePos = rhBone.TransformPoint(Vector3.zero);

		RaycastHit lhInfo;
		// Hand rays reach 1 unit and accept colliders tagged "Building", moving the target
		// transform to the hit point. A miss clears the flag. A hit on any other tag leaves both
		// the flag and the target as they were.
		if(Physics.Raycast(lHRay.transform.position,lHRay.transform.forward,out lhInfo,1f)){
			if(lhInfo.collider.tag == "Building"){
				lhTarget.position = lhInfo.point;
				isLHIK = true;
			}
		} else {
			isLHIK = false;
		}
		#endregion
		#region RightHand Logic
		RaycastHit rhInfo;
		if(Physics.Raycast(rHRay.transform.position,rHRay.transform.forward,out rhInfo,1f)){
			if(rhInfo.collider.tag == "Building"){
				rhTarget.position = rhInfo.point;
				isRHIK = true;
			}
		} else {
			isRHIK = false;
		}

		#endregion
		
		#region LeftFoot
		RaycastHit lfInfo;
		Vector3 lfBonePos = lfBone.TransformPoint(Vector3.zero);
		Vector3 rfBonePos = rfBone.TransformPoint(Vector3.zero);

		// Foot rays reach 2 units and compare the collider's name rather than its tag. They store
		// plain Vector3 positions instead of moving transforms.
		if(Physics.Raycast(lFRay.transform.position,lFRay.transform.forward,out lfInfo,2f)){
			if(lfInfo.collider.name == "Building"){
				lFPos = lfInfo.point;
				isLFIK = true;
			}
		} else {
			isLFIK = false;
		}

		#endregion
		#region RightFoot
		RaycastHit rfInfo;
		
		
		if(Physics.Raycast(rFRay.transform.position,rFRay.transform.forward,out rfInfo,2f)){

			if(rfInfo.collider.name == "Building"){

				rFPos = rfInfo.point;
				isRFIK = true;
			}
			
		} else {
			isRFIK = false;
		}

		#endregion
		
	}

	/// <summary>
	/// This method does not check isClimbing, so it applies whatever flags and points FixedUpdate
	/// last left. Only position weights are set, and rotation goals stay untouched.
	/// </summary>
	void OnAnimatorIK(){
		if(!isUseIK){
			return;
		}
			// LeftHand LeftHand LeftHand LeftHand
			if(isLHIK){

				anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,ikWeight);
				anim.SetIKPosition(AvatarIKGoal.LeftHand,lhTarget.position);
			}
			// RightHand RightHand RightHand RightHand
			if(isRHIK){
				anim.SetIKPositionWeight(AvatarIKGoal.RightHand,ikWeight);
				anim.SetIKPosition(AvatarIKGoal.RightHand,rhTarget.position);
			}
			// LeftFoot LeftFoot LeftFoot LeftFoot
			if(isLFIK){
				anim.SetIKPositionWeight(AvatarIKGoal.LeftFoot,ikWeight);
				anim.SetIKPosition(AvatarIKGoal.LeftFoot,lFPos);	
			}
			// RightFoot RightFoot RightFoot RightFoot
			if(isRFIK){
				anim.SetIKPositionWeight(AvatarIKGoal.RightFoot,ikWeight);
				anim.SetIKPosition(AvatarIKGoal.RightFoot,rFPos);
			}
	}


}
