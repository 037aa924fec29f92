/*
 * On first trigger contact with an object tagged "BigFoot", plays a death clip at the camera,
 * spawns a ragdoll at this object's position and rotation, and destroys this object.
 */
using UnityEngine;

public class SkeletonControler : MonoBehaviour
{
	/// <summary>
	/// Destroy takes effect only at the end of the frame, so this counter stops a second trigger in
	/// the same frame from spawning another ragdoll.
	/// </summary>
	private int hitCount;
	
    // Use this for initialization
    void Start ()
    {
    }
	
	
    // Update is called once per frame
    void Update ()
    {
		
    }
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "BigFoot" && hitCount == 0)
		{
			hitCount += 1;
			AudioSource.PlayClipAtPoint(Resources.Load("dieClip") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			GameObject skeletonRagdoll;
			skeletonRagdoll = (GameObject) Instantiate(Resources.Load ("SkeletonRagdoll"));	
			skeletonRagdoll.transform.position = transform.position;
			skeletonRagdoll.transform.localRotation = transform.localRotation;
			Destroy(this.gameObject);
		}
	}
}
