/*
 * A click on this GUITexture runs the named action against the scene's JAdColony, then hides the
 * button so it works once.
 */
using UnityEngine;

public class JAdColonyLSH : MonoBehaviour {

	JAdColony jAdColony;

	//1. Load 
	//2. Show 
	//3. Hide
	public string action;
	void Start(){
		if(FindObjectOfType<JAdColony> ()){
		jAdColony = FindObjectOfType<JAdColony> ();
			}
	}
	void Update(){
		
		if (GetComponent<GUITexture>().GetScreenRect ().Contains (Input.mousePosition)){
			if(Input.GetMouseButtonDown(0)){
				if(jAdColony)
				{
					HandleAdColonyAd();
					// Deactivating stops further clicks from repeating the action.
					gameObject.SetActive(false);
				}
			}
		}
		
	}
	void HandleAdColonyAd(){
	  // "Hide" grants rewards through JUnityAds, and other strings do nothing.
	  switch(action){
		  case "Load":
			  jAdColony.LoadAd();
			  break;
		  case "Show":
			  jAdColony.ShowAd();
			  break;
		  case "Hide":
			  if(FindObjectOfType<JUnityAds>()){
				  FindObjectOfType<JUnityAds>().GiveRewards();
			  }
			  break;
		  }
	}
}
