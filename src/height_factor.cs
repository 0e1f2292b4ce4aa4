/*
 * Each frame puts this object 1.5 units in front of cameras in x and z, 2.5 units below banda's
 * height. It is turned to the cameras' yaw plus 180 degrees, so it faces back toward them.
 */
using UnityEngine;

public class height_factor : MonoBehaviour
{
    public GameObject banda;
    public GameObject cameras;
    private Vector3 fwd_cameras;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        fwd_cameras = cameras.transform.TransformPoint((Vector3.forward * 1.5f));
        transform.position = new Vector3(fwd_cameras.x, (banda.transform.position.y - 2.5f), fwd_cameras.z);
        Vector3 angles = transform.eulerAngles;
        angles.y = cameras.transform.eulerAngles.y + 180;
        transform.eulerAngles = angles;
    }
}
