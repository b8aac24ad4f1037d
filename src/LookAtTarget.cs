/*
 * Turns the object about its vertical axis so its back faces the current target, moving past
 * missing targets one per frame; with none assigned it uses the object tagged Player.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

	public Transform[] target;

    int index = 0;

    void Update()
    {
        if (!target[index])
        {
            index = (index + 1)%target.Length;
        }
        else
        {
			// The target is flattened to this object's height, so only the yaw changes.
			transform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(target[index].position.x,transform.position.y,target[index].position.z) - transform.position).normalized);
        }
    }
	
	void Awake ()
    {
	    if(target.Length<=0)
        {
            target = new Transform[1];
            target[0] = GameObject.FindGameObjectWithTag("Player").transform;
        }
	}
}
