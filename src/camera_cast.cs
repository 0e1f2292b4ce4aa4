/*
 * Handles gaze input. Each frame a 100-unit ray goes forward from this transform. Looking at an
 * object named Paon or Banda for more than half a second sends start_stop to banda. bol_danoo is
 * also replayed about every 20 seconds.
 */
using UnityEngine;

public class camera_cast : MonoBehaviour
{
    private float gaze_time = 0;
    public GameObject banda;
    public AudioSource bol_danoo;
    public float tame_danoo = 0f;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        // tame_danoo starts at 0, so the check fails on the first frame and the first play comes
        // on the next one.
        if ((tame_danoo < 0))
        {
            bol_danoo.Play();
            tame_danoo = 20;
        }
        tame_danoo -= Time.deltaTime;
        RaycastHit hit;
        Debug.DrawRay(transform.position, (transform.TransformDirection(Vector3.forward) * 100), Color.green);
        // The bool result is ignored. With no hit, hit keeps a null transform, which the test
        // below catches.
        Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 100);
        if ((hit.transform != null))
        {
            if ((hit.collider.gameObject.name.Equals("Paon") || hit.collider.gameObject.name.Equals("Banda")))
            {
                gaze_time += Time.deltaTime;
                // gaze_time is not reset after sending, so start_stop is sent every frame while
                // the gaze lasts. start_stop in walk and walk_simple ignores repeats for two
                // seconds.
                if ((gaze_time > 0.5f))
                {
                    banda.SendMessage("start_stop");
                }
            }
            else
            {
                gaze_time = 0;
            }
        }
        else
        {
            gaze_time = 0;
        }
    }
}
