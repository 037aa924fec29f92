/*
 * When this trigger touches an object tagged "Track", replaces the rider with a ragdoll in the
 * same pose, tells GameManager the level failed and destroys parentObj.
 */
using System;
using UnityEngine;

public class Hit_Detector : MonoBehaviour
{
	/// <summary>
	/// Looked up once in Start; expects an object named GameManager in the scene.
	/// </summary>
	private GameObject GameM;

	public GameObject parentObj;

	private void Start()
	{
		this.GameM = GameObject.Find("GameManager");
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Track")
		{
			GameObject bikeRagdoll = UnityEngine.Object.Instantiate(Resources.Load("BikeWheelerRag")) as GameObject;
			bikeRagdoll.transform.position = this.parentObj.transform.position;
			bikeRagdoll.transform.localRotation = this.parentObj.transform.localRotation;
			this.GameM.SendMessage("LevelFailByhit");
			UnityEngine.Object.Destroy(this.parentObj.gameObject);
		}
	}
}
