using UnityEngine;

/// <summary>
/// The player's touch input: the joystick walks, runs or climbs the hero, and picked-up weapons are
/// equipped.
/// </summary>
public class PlayerInputCtrl : MonoBehaviour {

    public static bool isClimbing;
    public static bool isRope;
    public GameObject playerUIController;
    public float speed = 4f;
    public float runThreshold = 0.7f;

    private PlayerCtrl playerCtrl;
    private CharacterController characterController;

    void Start () {
        playerCtrl = GetComponent<PlayerCtrl>();
        characterController = GetComponent<CharacterController>();
        // Pickups are recorded across sessions, so a weapon already picked up is equipped again.
        if (PlayerPrefs.HasKey("GetGunWeapon"))
            GetWeapon(2);
        else if (PlayerPrefs.HasKey("GetBatWeapon"))
            GetWeapon(0);
    }

    public void GetWeapon(int w)
    {
        Debug.Log("Get Weapon : " + w);
        playerCtrl.SwitchMyWeapon(w, w);
    }

    void Update () {
        float h = ETCInput.GetAxis("Horizontal");
        float v = ETCInput.GetAxis("Vertical");
        if (isClimbing)
        {
            if (v > 0)
                playerCtrl.ClimbUp(v);
            else if (v < 0)
                playerCtrl.ClimbDown(v);
            else
                playerCtrl.Climb(0);
            return;
        }
        if (isRope)
            return;

        Vector3 direction = new Vector3(h, 0, v);
        float magnitude = Mathf.Clamp01(direction.magnitude);
        if (magnitude == 0)
        {
            playerCtrl.StartIdle(0);
            return;
        }
        characterController.Move(direction.normalized * magnitude * speed * Time.deltaTime);
        transform.rotation = Quaternion.LookRotation(direction);
        if (magnitude < runThreshold)
            playerCtrl.StartWalking(magnitude);
        else
            playerCtrl.StartRunning(magnitude);
    }
}
