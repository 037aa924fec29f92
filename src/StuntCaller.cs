/*
 * Acts as a one-shot stunt pickup: the first Bike-tagged collider entering its trigger spawns a
 * camera effect and sound here, adds 100 to the saved Score, notifies BikeWheeler and GameManager,
 * then destroys the pickup.
 */
using UnityEngine;

public class StuntCaller : MonoBehaviour {

	GameObject stuntMan;
	GameObject GameM;
	Animator smAnim;
	public int stuntIndex;
	public int count;

	// Use this for initialization
	void Start () 
	{
		stuntMan = GameObject.Find("BikeWheeler");
		GameM = GameObject.Find("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		Debug.Log(col.gameObject.name);
		// Set on every entry, bike or not.
		StuntManController.indexval = stuntIndex;

		if (col.gameObject.tag == "Bike" && count == 0) 
		{
			GameObject camF = Instantiate(Resources.Load("CamEffect")) as GameObject;
			AudioSource.PlayClipAtPoint(Resources.Load("cam") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			camF.transform.position = transform.position;
			// Stops a second hit before Destroy takes effect from scoring twice.
			count ++;
			PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score") + 100);
			Debug.Log(stuntMan.name);
			stuntMan.SendMessage("ChangeIndex");
			GameManager.picupCount++;
			GameM.SendMessage("ChangePicUpCound");
			Destroy(gameObject);
		}
	}
}
