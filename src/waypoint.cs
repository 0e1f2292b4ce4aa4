/*
 * Moves this object through the children of waypoint_parent in child order. It turns gradually
 * toward the current point and always moves along its own forward. It advances to the next point
 * within 10 units of horizontal distance, and at the end it wraps to the first point or halts,
 * depending on loop.
 */
using UnityEngine;

public class waypoint : MonoBehaviour
{
    public GameObject waypoint_parent;
    public float speed;
    private float distance;
    private int point;
    private int i;
    public bool loop;
    private bool halted = false;
    private Transform[] waypoint_transform;

    public virtual void Awake()
    {
        point = 0;
        // The children are copied once in Awake, so children added later are not visited.
        waypoint_transform = new Transform[waypoint_parent.transform.GetChildCount()];
        i = 0;
        while ((i < waypoint_parent.transform.GetChildCount()))
        {
            waypoint_transform[i] = waypoint_parent.transform.GetChild(i);
            i++;
        }
    }

    public virtual void Update()
    {
        if ((halted == false))
        {
            // Only x and z count, so a waypoint above or below still registers once the object is
            // close in plan view.
            distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(waypoint_transform[point].position.x, waypoint_transform[point].position.z));
            // The turn fraction per frame is speed times deltaTime. With speed 5 at 60 fps, about
            // 0.083 of the remaining angle is covered each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((waypoint_transform[point].position - transform.position)), (speed * Time.deltaTime));
            // The object moves along its current facing rather than straight at the point, so
            // paths curve and can circle if speed is high relative to the 10-unit radius.
            transform.position = (transform.position + (transform.forward * speed * Time.deltaTime));
            if ((distance < 10))
            {
                // The last index comes from the live child count, not from the copied array.
                if ((point == (waypoint_parent.transform.GetChildCount() - 1)))
                {
                    if ((loop == false))
                    {
                        // Without loop it halts at the last point for good, because halted is never
                        // cleared.
                        halted = true;
                    }
                    else
                    {
                        point = 0;
                    }
                }
                else
                {
                    point++;
                }
            }
        }
    }
}
