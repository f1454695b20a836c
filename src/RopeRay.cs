using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Throws the rope from the player's camera: a building met along the camera's forward becomes the
/// swing's target.
/// </summary>
public class RopeRay : MonoBehaviour {

    public MotionBlur motionBlurEffect;
    public GameObject rope;
    public float range = 100f;
    public float blurAmount = 0.8f;

    /// <summary>
    /// The on-screen rope button; a throw that meets no building changes nothing.
    /// </summary>
    public void ThrowRope()
    {
        RaycastHit hit;
        if (!Physics.Raycast(transform.position, transform.forward, out hit, range) || hit.collider.tag != "Building")
            return;
        Debug.Log("Rope hit : " + hit.transform.name + " at " + hit.point);
        PlayerCtrl.targetPosition = hit.point;
        PlayerCtrl.targetTransform = hit.transform;
        PlayerInputCtrl.isRope = true;
        RopeController.isRopeCreated = true;
        FlyingManager.playerCurrentState = State.Flying;
        PlayerCtrl playerCtrl = FindObjectOfType<PlayerCtrl>();
        playerCtrl.CreateRope();
        playerCtrl.StartFlying();
        rope.SetActive(true);
        motionBlurEffect.enabled = true;
        motionBlurEffect.blurAmount = blurAmount;
        FindObjectOfType<PlayerInputCtrl>().playerUIController.SetActive(false);
    }

    public void EndFlying()
    {
        Debug.Log("Rope end");
        rope.SetActive(false);
    }
}
