/*
 * Turns the PlayerHead-tagged transform from mouse motion, but only while the left mouse button is
 * held. Yaw and pitch are accumulated across frames and written as absolute local angles.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {
    public float speed = 5.0f;

    private Transform playerHead;
    public float minX = -360.0f;
    public float maxX = 360.0f;

    public float minY = -45.0f;
    public float maxY = 45.0f;

    public float sensX = 100.0f;
    public float sensY = 100.0f;

    float rotationY = 0.0f;
    float rotationX = 0.0f;
    void Start()
    {
        playerHead = GameObject.FindGameObjectWithTag("PlayerHead").GetComponent<Transform>();
    }
    void Update()
    {
        if (Input.GetMouseButton(0)){
            rotationX += Input.GetAxis("Mouse X") * sensX * Time.deltaTime;
            rotationY += Input.GetAxis("Mouse Y") * sensY * Time.deltaTime;
            // Pitch stays between minY and maxY (by default -45 to 45). Yaw is not clamped here,
            // so it keeps growing.
            rotationY = Mathf.Clamp (rotationY, minY, maxY);
            // Pitch is negated so that moving the mouse up tilts the head up.
            playerHead.transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
    }
}
