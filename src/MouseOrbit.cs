/*
 * Orbits this camera around target while the left mouse button is held. Update only records
 * whether the button is down. LateUpdate turns mouse motion into yaw x and pitch y, then places
 * the camera on a sphere around the target. Start seeds x and y from the current rotation, so the
 * first drag does not jump.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class MouseOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public bool navigation = false;
    public int yMinLimit = -20;
    public int yMaxLimit = 80;
    private float x = 0.0f;
    private float y = 0.0f;
    // Use this for initialization
    public virtual void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        if ((GetComponent<Rigidbody>() != null))
        {
            // Stops physics from spinning the camera, since LateUpdate sets its rotation directly.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            navigation = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            navigation = false;
        }
    }

    public virtual void LateUpdate()
    {
        if ((target != null) && navigation)
        {
            // Mouse deltas are scaled by the speed fields and by 0.02 before they are added to the
            // angles.
            x = (x + ((Input.GetAxis("Mouse X") * xSpeed) * 0.02f));
            y = (y - ((Input.GetAxis("Mouse Y") * ySpeed) * 0.02f));
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // The offset (0, 3, -distance) is rotated into place. With no rotation and distance
            // 10, the camera sits at target + (0, 3, -10).
            Vector3 position = ((rotation * new Vector3(0.0f, 3.0f, -distance)) + target.position);
            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps the angle by at most one turn of 360 and then clamps it to [min, max]. For example,
    /// -370 becomes -10, which lies inside [-20, 80] and is returned unchanged.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if ((angle < -360))
        {
            angle += 360;
        }
        if ((angle > 360))
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
