/*
 * Eases the object toward a target: each lookTarget call moves rotation and position a fixed
 * fraction of the way.
 */
using UnityEngine;

public class RotationLerp : MonoBehaviour {

    public float turnSpeed { get; set; }
    public Vector3 camOffset { get; set; }
    public float targetMoveSpeed { get; set; }
	// Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void lookTarget(Transform _lookTarget)
    {
        Quaternion desiredRotation = Quaternion.LookRotation(_lookTarget.position - transform.position);

        // A turnSpeed of 0.1 covers a tenth of the remaining angle per call; the properties start
        // at 0, which gives no movement.
        transform.rotation = Quaternion.Slerp(transform.rotation, desiredRotation, turnSpeed);
        transform.position = Vector3.Lerp(transform.position, _lookTarget.position + camOffset, targetMoveSpeed);

    }
}
