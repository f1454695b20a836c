/*
 * Moves and turns this camera part of the way toward the FighterPlayer-tagged object each frame,
 * so it trails with easing rather than snapping. The target is looked up each time the component
 * is enabled. Update then blends the position toward the target plus offset, and the rotation
 * toward the target's rotation.
 */
using UnityEngine;


public class CameraFollowManager : MonoBehaviour {

	public GameObject objectToFollow; //object to follow
	public Vector3 offset;
	public float speed = 2.0f;


	void OnEnable()
	{
		objectToFollow = GameObject.FindGameObjectWithTag("FighterPlayer");
	}
	void Update() {
		// Blend fraction for this frame. For example, speed 2 at 60 fps gives about 0.033, so each
		// frame closes about 3% of the remaining gap. Lerp clamps values above 1, which makes the
		// camera snap.
		float interpolation = speed * Time.deltaTime;
		
		Vector3 position = this.transform.position;
		position.y = Mathf.Lerp(this.transform.position.y, objectToFollow.transform.position.y+offset.y, interpolation);
		position.x = Mathf.Lerp(this.transform.position.x, objectToFollow.transform.position.x+offset.x, interpolation);
		position.z = Mathf.Lerp(this.transform.position.z, objectToFollow.transform.position.z+offset.z, interpolation);

		// Rotation eases at a fixed rate of 2 per second, not at speed.
		this.transform.rotation = Quaternion.Lerp(this.transform.rotation, objectToFollow.transform.rotation, Time.deltaTime * 2.0f);

		this.transform.position = position;
	}
}
