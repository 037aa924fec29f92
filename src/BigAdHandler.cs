/*
 * Shows a full-screen promo banner for another app, chosen from a remote XML feed. Start fetches
 * the feed and picks an app id and company id, optionally one of eight numbered pairs through
 * TakeRandomId. LoadTexture then downloads the banner image and turns on the close button. ShowAd
 * slides the banner in only after that. Update routes clicks to ButtonClick, which opens the store
 * page or slides the banner away and reruns the fetch through ResetAds.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
public class BigAdHandler : MonoBehaviour
{
	/// <summary>
	/// Kept after parsing so TakeRandomId can read the numbered appIdN and comIdN attributes from
	/// the same element.
	/// </summary>
	private XmlNode node1;
	private XmlNode node2;
	private string mgName1;
	private string appId1;
	private string comId;
	public string packageId;
	private string shouldShowS;
	public string playMod;
	private string shouldUse;
	private string randId1;
	private string randId2;
	private string randId3;
	private string randId4;
	public GameObject smallBannerTexture;
	public GUITexture closeGui;
	/// <summary>
	/// The store link is this prefix plus comId plus appId1, joined with no separator.
	/// </summary>
	private string comMarketLink = "market://details?id=";
	private string comImageLink = "https://images.example/allurl-mg/";
	
	/// <summary>
	/// This is the reference layout; GuiTextureSizer scales sizes given for it to the current
	/// screen.
	/// </summary>
	private float buildTexPageWidth=1280f;
	private float buildTexPageHeight=800f;
	/// <summary>
	/// Set to 27 when the banner must not appear, and ShowAd checks for that value.
	/// </summary>
	private int countLoad;
	private bool isLoaded=false;
	/// <summary>
	/// Static, so the first close-button click across all instances opens the store and later
	/// clicks dismiss the banner.
	/// </summary>
	public static int adCount;
	IEnumerator Start()
	{
		GuiTextureSizer(closeGui,95f,95f);

		DontDestroyOnLoad (gameObject);
		string url="http://games.example/mobilegames/datagames/bikewheeling2016.xml";
		WWW www= new WWW (url);
		yield return www;
		// If the request fails nothing is set, isLoaded stays false and ShowAd does nothing.
		if(www.error==null)
		{
			XmlDocument xmlDoc=new XmlDocument();
			xmlDoc.XmlResolver=null;
			xmlDoc.LoadXml(www.text);
			node1=xmlDoc.SelectNodes ("GameName/bigAdToShow") [0];
			mgName1 = node1.Attributes.GetNamedItem("appName").Value;
			appId1 = node1.Attributes.GetNamedItem("appId").Value;
			comId=node1.Attributes.GetNamedItem("comId").Value;
			shouldUse=node1.Attributes.GetNamedItem("shouldUse").Value;
			if(shouldUse=="true")
			{
				TakeRandomId();
			}
			
			node2=xmlDoc.SelectNodes ("GameName/moregames") [0];
			shouldShowS=node2.Attributes.GetNamedItem("shouldShow").Value;
			
			// The banner is skipped when the chosen app is this app's packageId or shouldShow is
			// not "true". For example, appId "a" with packageId "a" sets countLoad to 27.
			if(appId1!=packageId && shouldShowS=="true")
			{
				// For example, appId1 "x" with playMod "M" requests comImageLink + "xBigAdM.jpg".
				StartCoroutine(LoadTexture(smallBannerTexture,(comImageLink+appId1+"BigAd"+playMod+".jpg")));
				
				
			}
			else
			{
				countLoad=27;
			}
			
			
		}
	}
	/// <summary>
	/// Repeats Start's fetch and choice without DontDestroyOnLoad, so a dismissed banner gets a
	/// newly picked app and image.
	/// </summary>
	IEnumerator ResetAds()
	{
		GuiTextureSizer(closeGui,95f,95f);
		
		
		string url="http://games.example/mobilegames/datagames/bikewheeling2016.xml";
		WWW www= new WWW (url);
		yield return www;
		if(www.error==null)
		{
			XmlDocument xmlDoc=new XmlDocument();
			xmlDoc.XmlResolver=null;
			xmlDoc.LoadXml(www.text);
			node1=xmlDoc.SelectNodes ("GameName/bigAdToShow") [0];
			mgName1 = node1.Attributes.GetNamedItem("appName").Value;
			appId1 = node1.Attributes.GetNamedItem("appId").Value;
			comId=node1.Attributes.GetNamedItem("comId").Value;
			shouldUse=node1.Attributes.GetNamedItem("shouldUse").Value;
			if(shouldUse=="true")
			{
				TakeRandomId();
			}
			
			node2=xmlDoc.SelectNodes ("GameName/moregames") [0];
			shouldShowS=node2.Attributes.GetNamedItem("shouldShow").Value;
			
			if(appId1!=packageId && shouldShowS=="true")
			{
				StartCoroutine(LoadTexture(smallBannerTexture,(comImageLink+appId1+"BigAd"+playMod+".jpg")));
				
				
			}
			else
			{
				countLoad=27;
			}
			
			
		}
	}
	void TakeRandomId()
	{
		// The integer overload excludes the upper bound, so i runs from 1 to 8 and each numbered
		// pair is equally likely.
		int i= Random.Range(1,9);
		switch(i)
		{
		case 1:
			appId1 = node1.Attributes.GetNamedItem("appId1").Value;
			comId=node1.Attributes.GetNamedItem("comId1").Value;
			break;
		case 2:
			appId1 = node1.Attributes.GetNamedItem("appId2").Value;
			comId=node1.Attributes.GetNamedItem("comId2").Value;
			break;
		case 3:
			appId1 = node1.Attributes.GetNamedItem("appId3").Value;
			comId=node1.Attributes.GetNamedItem("comId3").Value;
			break;
		case 4:
			appId1 = node1.Attributes.GetNamedItem("appId4").Value;
			comId=node1.Attributes.GetNamedItem("comId4").Value;
			break;
		case 5:
			appId1 = node1.Attributes.GetNamedItem("appId5").Value;
			comId=node1.Attributes.GetNamedItem("comId5").Value;
			break;
		case 6:
			appId1 = node1.Attributes.GetNamedItem("appId6").Value;
			comId=node1.Attributes.GetNamedItem("comId6").Value;
			break;
		case 7:
			appId1 = node1.Attributes.GetNamedItem("appId7").Value;
			comId=node1.Attributes.GetNamedItem("comId7").Value;
			break;
		case 8:
			appId1 = node1.Attributes.GetNamedItem("appId8").Value;
			comId=node1.Attributes.GetNamedItem("comId8").Value;
			break;
		default:
			appId1 = node1.Attributes.GetNamedItem("appId1").Value;
			comId=node1.Attributes.GetNamedItem("comId1").Value;
			break;
			
			
		}
		
	}
	/// <summary>
	/// On success the banner survives scene loads, is sized to the full layout, shows the close
	/// button and sets isLoaded; on failure it only logs.
	/// </summary>
	IEnumerator LoadTexture(GameObject texturename,string imglink)
	{
		WWW www2 = new WWW(imglink);
		yield return www2;
		if(www2.error==null)
		{
			
			DontDestroyOnLoad(texturename);
			// A size of 1280x800 against the 1280x800 reference covers the whole screen.
			GuiTextureSizer(smallBannerTexture.GetComponent<GUITexture>(),buildTexPageWidth,buildTexPageHeight);
			closeGui.gameObject.SetActive(true);
			texturename.GetComponent<GUITexture>().texture=www2.texture;
			isLoaded=true;
		}
		else
		{
			Debug.Log("Failed To Load");
		}
	}
	
	public void ShowAd()
	{
		if(countLoad!=27 && isLoaded)
		{

			iTween.MoveTo (gameObject, iTween.Hash ("x", 0.0f, "y",0.0f,  "time", 0.55, "delay", 0.1, "easetype", "spring"));
			
		}
	}
	
	void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight)
	{
		// For example, 95x95 on a 1920x1080 screen gives 142.5 wide and 128.25 high, anchored
		// bottom-left.
		guitextureName.pixelInset = new Rect (0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height* (textureHeight / buildTexPageHeight));
	}
	void Update()
	{
		// Clicks are ignored while a login, more-games or exit page exists or the more-games flag
		// is set.
		if(GameObject.Find("LoginObj")==null && GameObject.Find("MoreGameP")==null && GameObject.Find("ExitPage")==null && !MoreGameAction.ismoreGameShowing)
		{
			ButtonClick();
		}
		
	}
	void ButtonClick()
	{
		if (closeGui.GetScreenRect ().Contains (Input.mousePosition)) {
			if(Input.GetMouseButtonDown(0))
			{
				if(closeGui.gameObject.activeInHierarchy)
				{
					// The very first close click opens the store instead of closing.
					if(adCount==0)
					{
						Application.OpenURL(comMarketLink+comId+appId1);
						adCount++;
					}
					else
					{
						iTween.MoveTo(gameObject,iTween.Hash("x",-5,"time",0.55,"delay",0.1,"easetype","spring"));
						
						StartCoroutine(ResetAds());
					}
	
				}
				
			}
		}
		// Banner clicks count only outside the close button, so one click never triggers both.
		if(!closeGui.GetScreenRect ().Contains (Input.mousePosition))
		{
			if(smallBannerTexture.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition))
			{
		
				if(Input.GetMouseButtonDown(0))
				{

					if(smallBannerTexture.GetComponent<GUITexture>().gameObject.activeInHierarchy)
					{
						Application.OpenURL(comMarketLink+comId+appId1);
				
					}
				}
			}
		}
		
	}
}
