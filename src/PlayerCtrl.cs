/*
 * Runs a Unity hero character: its health and death, rope flight to a shared target point,
 * climbing, jumps from roofs, weapon pickups, and the Animator parameters behind each input call.
 * Start turns off every strike collider, and animation events then switch hand, foot and bat
 * colliders on and off around each blow. For rope flight, CreateRope sets a rise point and Update
 * lifts the hero to it. Update then moves the hero toward targetPosition until a surface is close,
 * where ReturnDirection turns the hero and EndFly clears the static rope flags in other classes.
 * Jumps set isJump, Update watches a downward ray to run the fly and landing animations, and
 * one-second coroutines reset the flags afterwards.
 */
using UnityEngine;
using System.Collections;

public class PlayerCtrl : MonoBehaviour {

    /// <summary>
    /// Flight goal read by Update and ReturnDirection. Being static, it is shared by every instance
    /// and outlives any one hero, so Start zeroes it.
    /// </summary>
    public static Vector3 targetPosition;
    public static Transform targetTransform = null;
    public NavMeshAgent navMeshAgent;
    /// <summary>
    /// While true, Update eases the hero toward toClimb. SetClimbedValue sets it and WaitClimbed
    /// clears it one second later.
    /// </summary>
    public bool IsClimbed;
    /// <summary>
    /// Makes only the first weapon pickup by this instance call GetWeapon. Later pickups are still
    /// recorded in PlayerPrefs.
    /// </summary>
    private bool IsFirstTime = false;

    /// <summary>
    /// Full health is 100, the same value Damage divides by to get the bar fraction.
    /// </summary>
    private float totalHealth = 100;
    private bool isDead = false;

    private EnemyLocator HealthBar;

    private float jumpWaitTime = 1f;
    /// <summary>
    /// Names which local face of the struck object the flight ray hit. None means the normal
    /// matched no axis.
    /// </summary>
    private enum HitDirection
    {
        None, Top, Bottom, Forward, Back, Left, Right
    }
    private HitDirection directionHit;
    private RaycastHit hitInfo;
    /// <summary>
    /// Point to rise to before flying, set by SetPos. Update zeroes it once the hero reaches it.
    /// </summary>
    private Vector3 upPos;

    /// <summary>
    /// False until the rise to upPos has finished. SetPos clears it so each new rope starts with a
    /// rise.
    /// </summary>
    private bool isUpB4Fly = false;
    private bool isBeforeFly = false;

    private GameObject playerController;

    public GunCS gun;


	/// <summary>
	/// Strike colliders start disabled, so they can only hit between the animation events that
	/// enable them.
	/// </summary>
	void Start () {
        targetPosition = Vector3.zero;
        targetTransform = null;
        myAnim = this.gameObject.GetComponent<Animator>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        HealthBar = GetComponentInParent<EnemyLocator>();

        RightHandCollider.enabled = false;
        LeftHandCollider.enabled = false;
        LeftFootCollider.enabled = false;
        RightFootCollider.enabled = false;
        BatCollider.enabled = false;
        gun.SelectWeapon(5);
	}

    public bool getDeathInfo()
    {
        return isDead;
    }

    /// <summary>
    /// Health is only reduced while alive, but the block below still runs on any call that finds
    /// health at or below zero.
    /// </summary>
    public void Damage(float dmg)
    {
        if(!isDead)
            totalHealth -= dmg;
 
        // Death starts when no health is left.
        if (totalHealth <= 0)
        {
            totalHealth = 0;
            isDead = true;
            PlayerDead();
            if (HealthBar)
            {
                HealthBar.DestroyHealthBar();
            }
        }
        // Bar fraction is health over 100. Examples: 75 health gives 0.75, and 30 health hit for
        // 45 goes to -15, is clamped to 0, and gives 0.
        float totalBarValue = totalHealth / 100f;      
        if (HealthBar)
        {
            HealthBar.updateBarValue(totalBarValue);
        }
        

    }

    /// <summary>
    /// Casts up to 3 units toward targetPosition and classifies the hit face against the hit
    /// object's own up, right and forward axes. Unity's Vector3 equality allows only a tiny
    /// tolerance, so a slanted face leaves direction at None. If nothing is hit, the hero is not
    /// turned.
    /// </summary>
    void ReturnDirection()
    {
        HitDirection direction = HitDirection.None;
        
        RaycastHit hit;
        // Cast from the hero toward the target point.
        Ray ray = new Ray(transform.position, targetPosition - transform.position);
        Debug.DrawRay(ray.origin, ray.direction, Color.white);
        if(Physics.Raycast(ray,out hit,3f))
        {
            Debug.Log("Hit with : " + hit.transform.name);
            Vector3 normal = hit.normal;
            normal = hit.transform.TransformDirection(normal);
            if (normal == hit.transform.up)
            {
                direction = HitDirection.Top;
                Debug.Log("Hit Values : Top ");
            }
            if (normal == -hit.transform.up)
            {
                direction = HitDirection.Bottom;
                Debug.Log("Hit Values : Bottom ");
            }
            if (normal == hit.transform.right)
            {
                direction = HitDirection.Right;
                Debug.Log("Hit Values : Right ");
            }
            if (normal == -hit.transform.right)
            {
                direction = HitDirection.Left;
                Debug.Log("Hit Values : Left ");
            }
            if (normal == hit.transform.forward)
            {
                direction = HitDirection.Forward;
                Debug.Log("Hit Values : Forward ");
            }
            if (normal == -hit.transform.forward)
            {
                direction = HitDirection.Back;
                Debug.Log("Hit Values : Back ");
            }
            Debug.Log("Hit Direction : " + direction);
            SetPlayerDirection(direction);
        } 
    }
    /// <summary>
    /// Sets an absolute world yaw, not one relative to the wall. For example, Left gives 90 degrees
    /// and Back gives 0. Top, Bottom and None leave the rotation unchanged.
    /// </summary>
    void SetPlayerDirection(HitDirection _directionHit)
    {
        Debug.Log("Set to : "+_directionHit);
        switch (_directionHit)
        {
            case HitDirection.Left:
                transform.rotation =  Quaternion.Euler(0, 90, 0);
                break;
            case HitDirection.Right:
                transform.rotation =  Quaternion.Euler(0, -90, 0);
                break;
            case HitDirection.Forward:
                transform.rotation = Quaternion.Euler(0, 180, 0);
                break;
            case HitDirection.Back:
                transform.rotation =  Quaternion.Euler(0, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Needs a RopeRay in the scene and an object tagged PlayerCam, since the lookups are used
    /// without null checks. Clearing RopeController.isRopeCreated is what stops the flight branch
    /// in Update.
    /// </summary>
    void EndFly()
    {
        FindObjectOfType<RopeRay>().motionBlurEffect.blurAmount = 0f;
        FindObjectOfType<RopeRay>().motionBlurEffect.enabled = false;
        GameObject.FindGameObjectWithTag("PlayerCam").GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;

        PlayerInputCtrl.isRope = false;
        RopeController.isRopeCreated = false;
        FlyingManager.playerCurrentState = State.EndFly;
        FindObjectOfType<RopeRay>().EndFlying();
    }
    void Update()
    {
        if (RopeController.isRopeCreated)
        {
            
            // Rise phase. A Lerp factor of 10*deltaTime/distance moves a fixed 10 units per
            // second. For example, at distance 10 with deltaTime 0.02, t is 0.02 and the hero
            // moves 0.2 units. The return skips the rest of Update while rising.
            if (  Vector3.Distance(transform.position , upPos) > 0.1f && !isUpB4Fly) 
            {
                this.gameObject.transform.position = Vector3.Lerp(transform.position, upPos, 10 * Time.deltaTime / (Vector3.Distance(transform.position, upPos))); 
                Debug.Log("UP Jump call...");
                return;
            }
            else
            {
                // Reached once the hero is within 0.1 units of upPos, or once the rise has already
                // happened. Setting isUpB4Fly keeps the rise from running again on later frames.
                upPos = Vector3.zero;
                isUpB4Fly = true;
                // Near the target, a forward ray that hits something within 3 units ends the
                // flight: the hero faces the surface and EndFly runs.
                if(Vector3.Distance(transform.position , targetPosition) < 2f)
                {
                    Debug.Log("Distance less than 2.5f");
                    RaycastHit hit;
                    if (Physics.Raycast(transform.position, transform.forward, out hit, 3f ))
                    {
                        Debug.Log("Building Hit and Set Position & Rotation...");
                        ReturnDirection();
                        EndFly();
                        
                        return;
                    }
                }
                // Beyond 5 units the hero moves at 25 units per second and looks straight at the
                // target. Between 0.1 and 5 units it looks at a point level with itself, so it
                // stays upright. Near the end the Lerp factor passes 1 and is clamped. For
                // example, with deltaTime 0.02 and distance 0.3, t is about 1.67, so the hero
                // lands exactly on the target.
                if (Vector3.Distance(transform.position, targetPosition) > 5f)
                {
                    this.gameObject.transform.position = Vector3.Lerp(transform.position, targetPosition, 25 * Time.deltaTime / (Vector3.Distance(transform.position, targetPosition)));
                    transform.LookAt(targetPosition);

                }
                else if (Vector3.Distance(transform.position, targetPosition) > 0.1f)
                {
                    this.gameObject.transform.position = Vector3.Lerp(transform.position, targetPosition, 25 * Time.deltaTime / (Vector3.Distance(transform.position, targetPosition)));
                    Vector3 tempPosition = targetPosition;
                    tempPosition.y = transform.position.y;
                    transform.LookAt(tempPosition);
                }
            }
        }
        // Eases toward toClimb at 2 units per second. Lerp clamps t at 1, so the distance can
        // reach exactly zero.
        if (IsClimbed && Vector3.Distance(transform.position, toClimb) != 0)
        {
            this.gameObject.transform.position = Vector3.Lerp(transform.position, toClimb, 2 * Time.deltaTime / (Vector3.Distance(transform.position, toClimb)));

        }

        // Everything below runs only during a jump.
        if (!isJump)
            return;

        // Roof jumps only. Looks up to 150 units down for ground.
        if (Physics.Raycast(transform.position, -Vector3.up, out hitInfo, 150f) && IsJumpFromRoof)
        {   
            Debug.Log("Jump From Roof...");
            Debug.DrawLine(transform.position, hitInfo.point, Color.green);
            // More than 1 unit above ground: play the fly animation and let root motion move the
            // hero.
            if (Vector3.Distance(transform.position, hitInfo.point) > 1)
            {
                Debug.Log("Fly");
                myAnim.SetBool("JumpFly", true);
                myAnim.applyRootMotion = true;
                Debug.DrawLine(transform.position, hitInfo.point, Color.white);

            }
            else if (Vector3.Distance(transform.position, hitInfo.point) < 1 && Vector3.Distance(transform.position, hitInfo.point) > 0.01f)
            {
                // Ground tagged Roof, Building or Untagged does not end the jump. Any other tag
                // within 1 unit does.
                if (hitInfo.collider.tag == "Roof" || hitInfo.collider.tag == "Building")
                    return;
                else if (hitInfo.collider.tag == "Untagged")
                    return;
                Debug.DrawLine(transform.position, hitInfo.point, Color.red);
                print("Landing...");
                print("Landing due to : " + hitInfo.collider.name);
                print("Landing due to : " + hitInfo.collider.tag);
                // Landing from the ground check uses LandType 0, while a collision landing uses 1.
                // The coroutine wait clears JumpFlyLand and isJump one second later.
                myAnim.SetBool("JumpFly", false);
                myAnim.applyRootMotion = false;
                myAnim.SetBool("JumpFlyLand", true);
                myAnim.SetFloat("LandType", 0);
                
                StartCoroutine(wait());
                navMeshAgent.enabled = true;
            }
            else
            {
                // Reached when the ground is within 0.01 units or exactly 1 unit away.
                Debug.Log("Not Fly...");
            }
        }
    }
    /// <summary>
    /// Called by the CharacterController when a move touches a collider. Floor contacts return at
    /// once, so they never start a collision landing.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit other) 
    {
        if (other.collider.tag == "Floor")
            return;

        if(other.collider.tag == "BatWeapon")
        {
            // The PlayerPrefs key keeps a record of the pickup across sessions. The object's first
            // child is hidden at once, and the whole object is deactivated a second later.
            if(!PlayerPrefs.HasKey("GetBatWeapon"))
            {
                PlayerPrefs.SetInt("GetBatWeapon" , 1);
            }
            other.collider.transform.GetChild(0).gameObject.SetActive(false);

            StartCoroutine(DisableWait(other.collider.transform.gameObject));
            if (!IsFirstTime)
            {
                IsFirstTime = true;
                // The bat pickup passes 0 to GetWeapon and the gun pickup passes 2, only for the
                // first pickup of this instance.
                FindObjectOfType<PlayerInputCtrl>().GetWeapon(0);
            }
        }
        else if (other.collider.tag == "GunWeapon")
        {
            if (!PlayerPrefs.HasKey("GetGunWeapon"))
            {
                PlayerPrefs.SetInt("GetGunWeapon", 1);
            }
            other.collider.transform.GetChild(0).gameObject.SetActive(false);

            StartCoroutine(DisableWait(other.collider.transform.gameObject));
            if (!IsFirstTime)
            {
                IsFirstTime = true;
                FindObjectOfType<PlayerInputCtrl>().GetWeapon(2);
            }
        }

        // Touching anything other than Floor during a roof jump starts the landing with LandType
        // 1.
        if (isJump && IsJumpFromRoof)
        {
            Debug.Log("Is Jump : Collide with : " + other.collider.name);
            myAnim.SetBool("JumpFlyLand",true);
            myAnim.SetFloat("LandType", 1);
        }
    }
    /// <summary>
    /// Deactivates the picked-up object after one second.
    /// </summary>
    IEnumerator DisableWait(GameObject Obj)
    {
        yield return new WaitForSeconds(1);
        Obj.SetActive(false);
        StopCoroutine(DisableWait(Obj));
    }
    /// <summary>
    /// Ends the landing one second after it starts, which also stops the jump branch in Update.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        myAnim.SetBool("JumpFlyLand", false);
        isJump = false;
    }

    /// <summary>
    /// Rise point is 2 units toward negative world x and 10 units up. For example, (5,0,3) gives
    /// (3,10,3).
    /// </summary>
    void SetPos()
    {
        isUpB4Fly = false;
        upPos = transform.position;
        upPos.x -= 2;
        upPos.y += 10;
    }

    /// <summary>
    /// Animation event pair: the right hand hits only between PunchRightEventActive and this call.
    /// The other limbs and the bat use matching pairs.
    /// </summary>
    public void PunchRightEventDisable()
    {
        print("Punch Right Disable");
        RightHandCollider.enabled = false;
    }
    public void PunchRightEventActive()
    {
        print("Punch Right Active");
        RightHandCollider.enabled = true;
    }
    public void PunchLeftEventDisable()
    {
        print("Punch Left Disable");
        LeftHandCollider.enabled = false;
    }
    public void PunchLeftEventActive()
    {
        print("Punch Left Active");
        LeftHandCollider.enabled = true;
    }

    public void KickLeftEventActive()
    {
        LeftFootCollider.enabled = true;
    }
    public void KickLeftEventDisable()
    {
        LeftFootCollider.enabled = false;
    }

    public void KickRightEventActive()
    {
        RightFootCollider.enabled = true;
    }
    public void KickRightEventDisable()
    {
        RightFootCollider.enabled = false;
    }

    public void BatEventActive()
    {
        BatCollider.enabled = true;
    }
    public void BatEventDisactive()
    {
        BatCollider.enabled = false;
    }
    public void evade()
    {
        myAnim.SetTrigger("Evading");
    }

    public void RunFast()
    {
    }

    public void CreateRope()
    {
        SetPos();
    }

    /// <summary>
    /// Removes the hero at once, without the death animation or game over. HealthBar is used here
    /// without the null check that Damage makes.
    /// </summary>
    public void Detach()
    {
        if (myAnim)
        {
            myAnim.Rebind();
        }

        HealthBar.DestroyHealthBar();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Rebind resets the Animator to its defaults so Death plays from a clean state. The object is
    /// destroyed after 2 seconds, giving the animation time to play.
    /// </summary>
    public void PlayerDead()
    {
        if(myAnim)
        {
            myAnim.Rebind();
            myAnim.SetTrigger("Death");
        }
        FindObjectOfType<UIManager>().GameOver();
        Destroy(this.gameObject, 2f);
    }


    /// <summary>
    /// Weapon index given to gun and also written into the IdleType, WalkType, RunType and
    /// CombatType parameters. A value above 0 lets shoot reach the gun.
    /// </summary>
    public int ShootTypeIndex;
    public int WalkTypeIndex;
    public int RunTypeIndex;

    public Animator myAnim;
    public bool CombatMode;
    public bool isJump;

    /// <summary>
    /// In combat mode, CombatType 0 is idle. In melee mode, MeleeType is zeroed whenever it differs
    /// from currentSpeed, so a call with speed 0 leaves it at 0.
    /// </summary>
    public void StartIdle(float currentSpeed)
    {
        if (myAnim.GetBool("CombatMode"))
        {
            if (myAnim.GetFloat("CombatType") != 0)
            {
                myAnim.SetFloat("CombatType", 0);
                myAnim.ResetTrigger("Evading");
            }

            if (myAnim.GetFloat("IdleType") != ShootTypeIndex)
            {
                myAnim.SetFloat("IdleType", ShootTypeIndex);
            }
        }
        else
        {
            
            if (myAnim.GetFloat("MeleeType") != currentSpeed) 
                myAnim.SetFloat("MeleeType", 0);
            if (myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", false);
                myAnim.ResetTrigger("Evading");
            }
        }
    }
    /// <summary>
    /// CombatType 1 is walking in combat mode. In melee mode, currentSpeed goes straight into
    /// MeleeType.
    /// </summary>
    public void StartWalking(float currentSpeed)
    {
        if (myAnim.GetBool("CombatMode"))
        {
            myAnim.SetFloat("CombatType", 1);
            myAnim.SetFloat("WalkType" , ShootTypeIndex);
        }
        else
        {
            myAnim.SetFloat("MeleeType", currentSpeed);
            if (!myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", true);
            }
        }
    }
    /// <summary>
    /// CombatType 2 is running, alongside 0 for idle, 1 for walking and 3 for shooting.
    /// </summary>
    public void StartRunning(float currentSpeed)
    {
        if (myAnim.GetBool("CombatMode"))
        {
            myAnim.SetFloat("CombatType", 2);
            Debug.Log("Run Anim");
            myAnim.SetFloat("RunType", ShootTypeIndex);
        }
        else
        {
            myAnim.SetFloat("MeleeType", currentSpeed);
            if (!myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee", true);  
            }
        }
    }
    public void SwitchMyWeapon(int index , int w)
    {
        myAnim.SetFloat("ShootType" , index);
        gun.SelectWeapon(w);
        ShootTypeIndex = w;
    }
    /// <summary>
    /// While firing, CombatType is 3. On release it takes ShootTypeIndex. For example, with a gun
    /// index of 2, releasing sets CombatType to 2.
    /// </summary>
    public void shoot(bool shoot)
    {
        print("Shooooting");
        if(shoot)
        {
            myAnim.SetFloat("CombatType", 3);
        }
        else
        {
            myAnim.SetFloat("CombatType", ShootTypeIndex);
        }

        if(ShootTypeIndex > 0)
        {
            gun.shoot(shoot);
        }

    }
    /// <summary>
    /// Toggles the mode. Rebind first resets every Animator parameter, so values from the previous
    /// mode do not carry over. Melee mode always selects gun weapon 3, whatever index and w are.
    /// </summary>
    public void ChangePlayerMode(int index , int w)
    {
        CombatMode = !CombatMode;
        ShootTypeIndex = w;
        myAnim.Rebind();
        myAnim.SetBool("CombatMode" , CombatMode);
        if(CombatMode)
        {
            myAnim.SetFloat("ShootType",index);
            gun.SelectWeapon(ShootTypeIndex);
            myAnim.SetBool("IdleCombat", true);
            myAnim.SetBool("IdleMelee", false);
        }
        else
        {
            myAnim.SetBool("IdleMelee", true);
            myAnim.SetBool("IdleCombat", false);
            gun.SelectWeapon(3);
        }
        
    }

    public bool getPlayerMode()
    {
        return CombatMode;
    }

    /// <summary>
    /// Applies the idle bools for the current mode without toggling it.
    /// </summary>
    public void ChangeMode()
    {
        if (CombatMode)
        {
            myAnim.SetBool("IdleCombat" , true);
            myAnim.SetBool("IdleMelee", false);
            
        }
        else
        {
            myAnim.SetBool("IdleMelee",true);
            myAnim.SetBool("IdleCombat", false);
        }
    }

    public void punch(bool p)
    {
        myAnim.SetBool("Punch", p);
    }
    public void kick(bool k)
    {
        myAnim.SetBool("Kick", k);
    }

    /// <summary>
    /// Strike colliders, disabled in Start and enabled only by animation events, WaitBeforeFly or
    /// JumpWait.
    /// </summary>
    public SphereCollider RightHandCollider;
    public SphereCollider LeftHandCollider;

    public SphereCollider RightFootCollider;
    public SphereCollider LeftFootCollider;

    public CapsuleCollider BatCollider;

    /// <summary>
    /// Disabled by StartFlying. Nothing in this class enables it again.
    /// </summary>
    public CharacterController characterController;

    /// <summary>
    /// All four limb colliders come on one second after flight starts.
    /// </summary>
    public void StartFlying()
    {
        myAnim.SetBool("Fly", true);
        characterController.enabled = false;
        StartCoroutine(WaitBeforeFly());
    }

    IEnumerator WaitBeforeFly()
    {
        yield return new WaitForSeconds(1);
        RightHandCollider.enabled = true;
        LeftHandCollider.enabled = true;
        LeftFootCollider.enabled = true;
        RightFootCollider.enabled = true;
        StopCoroutine(WaitBeforeFly());
    }

    public void ClimbPos()
    {
        myAnim.SetBool("isClimbing", true);
    }
    /// <summary>
    /// Moves 1 unit per second, so it has to be called every frame. The speed argument only drives
    /// the ClimbType parameter.
    /// </summary>
    public void ClimbUp( float speed)
    {
        this.gameObject.transform.position += Vector3.up * 1* Time.deltaTime;
        myAnim.SetFloat("ClimbType", speed);
    }
    public void ClimbDown( float speed)
    {
        this.gameObject.transform.position += Vector3.down * 1* Time.deltaTime;
        myAnim.SetFloat("ClimbType", speed);
    }
    public void Climb(float speed)
    {
        myAnim.SetFloat("ClimbType", speed);
    }

    public void ClimbRoof()
    {
        myAnim.SetTrigger("Climbed");
    }

    public void Jump()
    {
    }

    /// <summary>
    /// A start height above 6 counts as a roof jump and gets a lower axis gravity, 6 instead of
    /// 9.2. For example, jumping at y 8 gives a roof jump.
    /// </summary>
    public void JumpUp(ETCButton etc)
    {
        Debug.Log("Is JumpUp call...");

        IsJumpFromRoof = this.transform.position.y > 6;
        Debug.Log("IS JumpUp call : " + IsJumpFromRoof );
        etc.axis.gravity = IsJumpFromRoof ? 6 : 9.2f;
        etcButton = etc;
            JumpResponse(true);
    }
    private ETCButton etcButton;
    /// <summary>
    /// The NavMeshAgent is off during a jump so it does not hold the hero to the mesh. The foot
    /// colliders come on one second after the Jump trigger, and ending the jump turns them off and
    /// hands control back to the agent.
    /// </summary>
    public void JumpResponse(bool jumpValue)
    {
        
        isJump = jumpValue;
       
        
        {
            if (isJump)
            {
                navMeshAgent.enabled = false;
               
                myAnim.SetTrigger("Jump");
                StartCoroutine(JumpWait(true));
            }
            else
            {
                LeftFootCollider.enabled = false;
                RightFootCollider.enabled = false;
                myAnim.applyRootMotion = false;
                navMeshAgent.enabled = true;
            }
        }
    }
    IEnumerator JumpWait(bool value)
    {
        yield return new WaitForSeconds(1f);
        LeftFootCollider.enabled = value;
        RightFootCollider.enabled = value;
        StopCoroutine(JumpWait(value));
    }

    /// <summary>
    /// Sets a goal 4 units above the current position. Update eases toward it at 2 units per second
    /// only until WaitClimbed clears IsClimbed one second later.
    /// </summary>
    public void SetClimbedValue()
    {
        IsClimbed = true;
        toClimb = this.transform.position;
        toClimb.y += 4;
        StartCoroutine(WaitClimbed());
    }
    IEnumerator WaitClimbed()
    {
        yield return new WaitForSeconds(1);
        IsClimbed = false;
        StopCoroutine(WaitClimbed());
    }
    public static bool IsOnRoof;
    public bool IsJumpFromRoof;
    private Vector3 toClimb;
}
