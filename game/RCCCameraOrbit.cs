/*
 * Orbits the camera around target using touch drags. A finger moving outside UI turns the yaw x
 * and the pitch y, and the pitch is clamped to yMinLimit..yMaxLimit. Each LateUpdate the camera is
 * placed distance units behind target along that rotation. The angles start from the camera's own
 * rotation, and nothing moves while target is unset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RCCCameraOrbit : MonoBehaviour {

    public Transform target;

    public float distance = 1.93f;
    public float xSpeed = 150;
    public float ySpeed = 50;

    public float yMinLimit = 15;
    public float yMaxLimit = 80;

    float x = 0.0f;
    float y = 0.0f;

    void Start ()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        // Freezes physics rotation so it cannot fight the rotation set here.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate () {

        if (target)
        {
            // distance is forced back to 1.93 every frame, so changing the public field has no
            // lasting effect.
            distance = 1.93f;
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    // Touch 0's delta is added once, while that finger is not over UI. A 10 px drag
                    // turns x by 10 × 150 × 0.02 = 30 degrees.
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        x = x + touchDeltaPosition.x * xSpeed * 0.02f;
                        y = y - touchDeltaPosition.y * ySpeed * 0.02f;
                    }
            }
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // Rotating the back vector (0, 0, −distance) puts the camera on a sphere of that
            // radius around target, facing it.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
            transform.rotation = rotation;
            transform.position = position;
           
        }
 
    }

    static float ClampAngle (float angle, float min, float max) {
        // The angle is wrapped once by 360 and then clamped. With the default limits 15..80, a y
        // of 100 becomes 80.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp (angle, min, max);
    }
}
