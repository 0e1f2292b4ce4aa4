using UnityEngine;

public class move_dino_seedha : MonoBehaviour
{
    public move_dino_seedha()
    {

    }

    public virtual void Start()
    {

    }

    /// <summary>
    /// Moves 3 units per second toward world negative Z, whatever the facing, and never while
    /// paused.
    /// </summary>
    public virtual void Update()
    {
        if ((Time.timeScale != 0))
        {
            float newZ = (transform.position.z - (Time.deltaTime * 3));
            Vector3 position = transform.position;
            position.z = newZ;
            transform.position = position;
        }
    }
}
