/*
 * Moves this object toward negative z at 3 units per second, doing nothing while timeScale is 0.
 */
using UnityEngine;

public class move_dino_seedha : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if ((Time.timeScale != 0))
        {
            Vector3 position = transform.position;
            position.z -= Time.deltaTime * 3;
            transform.position = position;
        }
    }
}
