/*
 * Runs a main menu made of GUITexture elements: a title page plus settings, store, mode and
 * level-selection pages. Start scales every element from a 1280×800 layout to the current screen,
 * slides the title items in with iTween, caches the level button textures, counts menu loads in a
 * static field that gates full-screen ads, and makes sure one background sound object exists. Each
 * frame, Update polls mouse clicks unless an overlay object is present. A click slides the current
 * page off and uses Invoke to schedule the next page's tween after a delay. levelIndex is shared
 * by TweenLevel, the next and previous buttons and CheckLevelIndex, and the chosen mode and level
 * are written to PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuPre : MonoBehaviour
{
	public Texture lockTexture;
	//	First Page
	public GUITexture bgGui;
	public GUITexture hillGui;
	public GUITexture climbGui;
	public GUITexture furiousGui;
	
	public GUITexture playGui;
	public GUITexture leadGui;
	public GUITexture achGui;
	
	public GUITexture settingGui;
	public GUITexture storeGui;
	public GUITexture moreGui;
	/// <summary>
	/// Static, so the count lasts beyond one instance; it is 0 on the first Start and is raised by
	/// one on each later Start.
	/// </summary>
	public static int adcount;
	
	//	Second Page Setting
	
	public GUITexture paneltop;
	public GUITexture bigSettingPanel;
	public GUITexture moreGameSetGui;
	public GUITexture soundGui;
	public GUITexture settingTitle;
	public GUITexture logo;
	public GUITexture backGuiSetting;
	public GUITexture[] chains;
	
	//	Second Page Store
	
	public GUITexture panelStoretop;
	public GUITexture bigStorePanel;
	public GUITexture storeTitle;
	public GUITexture backStoreGui;
	
	public GUITexture noadsGui;
	public GUITexture unlockAllvechicles;
	public GUITexture unlockAllLevels;
	public GUITexture buy1;
	public GUITexture buy2;
	public GUITexture buy3;
	
	//	Second Page Mode
	public GUITexture panelModetop;
	public GUITexture modeTitle;
	public GUITexture backMode;
	
	public GUITexture mode1Gui;
	public GUITexture mode2Gui;
	
	//	Second Page LevelSelection
	public GUITexture panelLevelSel;
	public GUITexture bigLevelPanel;
	public GUITexture levelselTitle;
	public GUITexture backlevelGui;
	
	public GUITexture nextGui;
	public GUITexture preGui;
	
	/// <summary>
	/// The code here only reads entries from index 1 upward, and lock checks start at index 2, so
	/// level 1 always keeps its own texture.
	/// </summary>
	public GUITexture[] levels;
	
	
	public GameObject settingObj1;
	public GameObject settingObj2;
	public GameObject storeObj1;
	public GameObject storeObj2;
	public GameObject mode1Obj;
	public GameObject mode2Obj;
	public GameObject levelObj1;
	
	/// <summary>
	/// Holds 0 while the level page is hidden; 1 to 4 pick which of the four level groups is on
	/// screen.
	/// </summary>
	private int levelIndex = 0;
	
	public GameObject group1Obj;
	public GameObject group2Obj;
	public GameObject group3Obj;
	public GameObject group4Obj;
	
	/// <summary>
	/// Fixed at 11 slots, so CopyTextureOfLevel throws IndexOutOfRangeException if levels has more
	/// than 11 entries.
	/// </summary>
	private Texture[] levelsTextures = new Texture[11];
	/// <summary>
	/// The reference resolution the pixel sizes in this class are written for; GuiTextureSizer
	/// scales each size by the screen size divided by these values.
	/// </summary>
	private float buildTexPageWidth = 1280.0f;
	private float buildTexPageHeight = 800.0f;
	
    // Use this for initialization
    void Start ()
    {
		// On a 1920×1200 screen the background gets 1920 × 1280/1280 = 1920 wide and 1200 ×
		// 800/800 = 1200 high, so it fills the screen.
		GuiTextureSizer (bgGui, buildTexPageWidth, buildTexPageHeight);
		GuiTextureSizer (hillGui, 210, 73);
		GuiTextureSizer (climbGui, 316, 107);
		GuiTextureSizer (furiousGui, 544, 94);
		GuiTextureSizer (playGui, 227, 97);
		GuiTextureSizer (leadGui, 83, 76);
		GuiTextureSizer (achGui, 83, 76);
		GuiTextureSizer (settingGui, 227, 97);
		GuiTextureSizer (storeGui, 174, 74);
		GuiTextureSizer (moreGui, 227, 97);
		
		// Hidden pages are sized now so they already have the right size when they are tweened in
		// later.
		SetSettingPage ();
		SetStorePage ();
		SetModePage ();
		SetLevelSelPage ();
		
		TweenMenu ();
		// Must run before CheckLockLevel ever swaps in lockTexture; otherwise the lock image would
		// be cached and a level could not get its own texture back.
		CopyTextureOfLevel ();
		
		for (int i = 2; i < levels.Length; i++)
		{
		}
		
		// On the first Start adcount is still 0, so the request is skipped; the increment comes
		// after the check.
		if (adcount >= 1)
		{
			RequestFullAd();
		}
		adcount++;
		ShowCBigAds();
		LoadBgSound();
    }
	
	private void LoadBgSound()
	{
		// Instantiating a prefab appends "(Clone)" to its name, so this finds a copy created by an
		// earlier menu load and only one sound object is made.
		if(GameObject.Find("BGSound(Clone)") == null)
		{	
			GameObject soundObj;	
			soundObj = (GameObject) Instantiate(Resources.Load ("BGSound"));
			// The new object is placed at the main camera's position, and an existing copy is
			// moved there as well.
			soundObj.transform.position = Camera.main.transform.position;
		}else
		{
			GameObject.Find("BGSound(Clone)").transform.position = Camera.main.transform.position;
		}
	}
	
	private void ShowCBigAds()
	{
		// Does nothing when no big-ad panel is active.
		if(FindObjectOfType<BigAdHandler>())
		{
			FindObjectOfType<BigAdHandler>().ShowAd();
		}
	}
	
	private void RequestFullAd()
	{
	}
	
	/// <summary>
	/// Called only by name through Invoke in TweenLevel, so renaming it breaks that call without a
	/// compile error.
	/// </summary>
	private void LoadFullAd()
	{
		StartCoroutine(ShowAd("menu",0, 0.8f));
	}
	
	/// <summary>
	/// Waits a random time between xval and yval seconds, then passes the placement name to the ad
	/// controller if one is in the scene.
	/// </summary>
	private IEnumerator ShowAd(String at, float xval, float yval)
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(xval, yval));
		
		if(FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().ShowAd(at);
		}
		
	}
	
	private void CopyTextureOfLevel()
	{
		// Keeps each level's own texture so CheckLockLevel can restore it after lockTexture has
		// been shown.
		for (int i = 1; i < levels.Length; i++)
		{
			levelsTextures[i] = levels[i].guiTexture.texture;	
		}
	}
	
	private void CheckLockLevel()
	{
		// Builds a key from the saved mode and the level index; mode 2 and level 5 give
		// "isLevelM2Lock5". Only the exact string "false" unlocks a level, so a missing key, which
		// reads as an empty string, leaves it locked.
		for (int i = 2; i < levels.Length; i++)
		{
			if(PlayerPrefs.GetString("isLevelM" + PlayerPrefs.GetInt("Mode") + "Lock" + i) == "false" )
			{
				levels[i].guiTexture.texture = levelsTextures[i];
			}
			else
			{
				levels[i].guiTexture.texture = lockTexture;
			}
		}
	}
	
	private void SetSettingPage()
	{
		for (int i = 0; i < chains.Length; i++)
		{
			// All chain pieces get the same 36×231 reference size.
			GuiTextureSizer (chains[i], 36, 231);	
		}
		GuiTextureSizer (logo, 523, 249);
		GuiTextureSizer (paneltop, buildTexPageWidth, 114);
		GuiTextureSizer (bigSettingPanel, 1002, 419);
		GuiTextureSizer (moreGameSetGui, 227, 97);
		GuiTextureSizer (soundGui, 227, 97);
		GuiTextureSizer (settingTitle, 429, 96);
		GuiTextureSizer (backGuiSetting, 83, 76);
	}
	
	private void SetStorePage()
	{
		GuiTextureSizer (panelStoretop, buildTexPageWidth, 114);
		GuiTextureSizer (bigStorePanel, 1002, 419);
		GuiTextureSizer (storeTitle, 303, 94);
		GuiTextureSizer (backStoreGui, 83, 76);
		
		GuiTextureSizer (noadsGui, 241, 241);
		GuiTextureSizer (unlockAllvechicles, 241, 241);
		GuiTextureSizer (unlockAllLevels, 241, 241);
		GuiTextureSizer (buy1, 227, 97);
		GuiTextureSizer (buy2, 227, 97);
		GuiTextureSizer (buy3, 227, 97);
	}

	private void SetModePage()
	{
		GuiTextureSizer (panelModetop, buildTexPageWidth, 114);
		GuiTextureSizer (modeTitle, 616, 107);
		GuiTextureSizer (backMode, 83, 76);
		
		GuiTextureSizer (mode1Gui, 561, 419);
		GuiTextureSizer (mode2Gui, 561, 419);
	}
	
	private void SetLevelSelPage()
	{
		GuiTextureSizer (panelLevelSel, buildTexPageWidth, 114);
		GuiTextureSizer (bigLevelPanel, 1002, 419);
		GuiTextureSizer (levelselTitle, 569, 96);
		GuiTextureSizer (backlevelGui, 83, 76);
		
		GuiTextureSizer (nextGui, 71, 148);
		GuiTextureSizer (preGui, 71, 148);
		
		for (int i = 1; i < levels.Length; i++)
		{
			GuiTextureSizer (levels[i], 241, 241);
		}
	}
	
	/// <summary>
	/// The x values are horizontal screen positions from 0 to 1. Each item starts 0.2 s after the
	/// one before it, so the last one starts at 1.8 s and arrives at 2.6 s.
	/// </summary>
	private void TweenMenu()
	{
		iTween.MoveTo(hillGui.gameObject, iTween.Hash("x", 0.175, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(climbGui.gameObject, iTween.Hash("x", 0.13, "time", 0.8, "delay", 0.4 , "easetype", "spring"));
		iTween.MoveTo(furiousGui.gameObject, iTween.Hash("x", 0.04, "time", 0.8, "delay", 0.6 , "easetype", "spring"));
		iTween.MoveTo(playGui.gameObject, iTween.Hash("x", 0.155, "time", 0.8, "delay", 0.8 , "easetype", "spring"));
		iTween.MoveTo(storeGui.gameObject, iTween.Hash("x", 0.175, "time", 0.8, "delay", 1 , "easetype", "spring"));
		iTween.MoveTo(settingGui.gameObject, iTween.Hash("x", 0.06, "time", 0.8, "delay", 1.2 , "easetype", "spring"));
		iTween.MoveTo(moreGui.gameObject, iTween.Hash("x", 0.25, "time", 0.8, "delay", 1.4 , "easetype", "spring"));
		iTween.MoveTo(leadGui.gameObject, iTween.Hash("x", .920, "time", 0.8, "delay", 1.6 , "easetype", "spring"));
		iTween.MoveTo(achGui.gameObject, iTween.Hash("x", 0.840, "time", 0.8, "delay", 1.8 , "easetype", "spring"));
	}
	
	/// <summary>
	/// Sends items to x −0.5 or 1.5, which is off the left or right edge. The left-side items leave
	/// in reverse order of their arrival.
	/// </summary>
	private void DeTweenMenu()
	{
		iTween.MoveTo(hillGui.gameObject, iTween.Hash("x", -0.5, "time", 0.4, "delay", 1.4 , "easetype", "spring"));
		iTween.MoveTo(climbGui.gameObject, iTween.Hash("x", -0.5, "time", 0.4, "delay", 1.2 , "easetype", "spring"));
		iTween.MoveTo(furiousGui.gameObject, iTween.Hash("x", -0.5, "time", 0.4, "delay", 1 , "easetype", "spring"));
		iTween.MoveTo(playGui.gameObject, iTween.Hash("x", -0.5, "time", 0.4, "delay", 0.8 , "easetype", "spring"));
		iTween.MoveTo(storeGui.gameObject, iTween.Hash("x", -0.5, "time", 0.4, "delay", 0.6 , "easetype", "spring"));
		iTween.MoveTo(settingGui.gameObject, iTween.Hash("x", -0.5, "time", 0.4, "delay", 0.4 , "easetype", "spring"));
		iTween.MoveTo(moreGui.gameObject, iTween.Hash("x", -0.5, "time", 0.4, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(leadGui.gameObject, iTween.Hash("x", 1.5, "time", 0.4, "delay", 1.6 , "easetype", "spring"));
		iTween.MoveTo(achGui.gameObject, iTween.Hash("x", 1.5, "time", 0.4, "delay", 1.8 , "easetype", "spring"));
	}
	
	private void TweenSetting()
	{
		// x 0 brings a page container onto the screen; the DeTween methods send it to x 2, off the
		// right side.
		iTween.MoveTo(settingObj1.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(settingObj2.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
	}
	
	private void DeTweenSetting()
	{
		iTween.MoveTo(settingObj1.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(settingObj2.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));	
	}
	
	private void TweenStore()
	{
		iTween.MoveTo(storeObj1.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(storeObj2.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
	}
	
	
	private void DeTweenStore()
	{
		iTween.MoveTo(storeObj1.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(storeObj2.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));	
	}
	
	private void TweenMode()
	{
		iTween.MoveTo(mode1Obj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(mode2Obj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		
		// Dims the mode title to half alpha after 0.4 s; TweenModeObject2 and DeTweenLevel change
		// it again later.
		iTween.FadeTo(modeTitle.gameObject, iTween.Hash("alpha", 0.5, "time", 0.1, "delay", 0.4, "easetype", "easeOutQuint"));
		
		// ButtonClick reacts to backMode only while it is active, so this enables the back button
		// on the mode page.
		backMode.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Moves only the second mode panel off, so the first one stays on screen behind the level
	/// page.
	/// </summary>
	private void DeTweenModeObject2()
	{
		iTween.MoveTo(mode2Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));	
	}
	
	private void TweenModeObject2()
	{
		iTween.FadeTo(modeTitle.gameObject, iTween.Hash("alpha", 1, "time", 0.1, "delay", 1.5, "easetype", "easeOutQuint"));
		iTween.MoveTo(mode2Obj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));	
	}
	
	private void DeTweenMode()
	{
		iTween.MoveTo(mode1Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(mode2Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));	
	}
	
	/// <summary>
	/// Runs 0.5 s after a mode click. By then the click handler has saved "Mode", so the lock check
	/// uses the mode just chosen.
	/// </summary>
	private void TweenLevel()
	{
		CheckLockLevel ();
		
		// Setting the index to 1 before CheckLevelIndex puts the first group on screen and the
		// others to the right.
		levelIndex = 1;
		
		iTween.FadeTo(modeTitle.gameObject, iTween.Hash("alpha", 0, "time", 0.1, "delay", 1.5, "easetype", "easeOutQuint"));
		iTween.FadeTo(levelselTitle.gameObject, iTween.Hash("alpha", 0.5, "time", 0.1, "delay", 1.5, "easetype", "easeOutQuint"));
		
		
		iTween.MoveTo(levelObj1.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		
		iTween.MoveTo(nextGui.gameObject, iTween.Hash("x", 0.92, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(preGui.gameObject, iTween.Hash("x", 0.02, "time", 0.8, "delay", 0.2 , "easetype", "spring"));	
		
		// Switching which back button is active makes only the level page's back button respond
		// while this page is shown.
		backlevelGui.gameObject.SetActive(true);
		backMode.gameObject.SetActive(false);
		
		CheckLevelIndex();
		
		if(adcount >= 1){
			// Schedules the full-screen ad 1.5 s after the level page opens.
			Invoke ("LoadFullAd", 1.5f);
		}
	}
	
	private void DeTweenLevel()
	{
		// Index 0 makes CheckLevelIndex send all four groups off to x 2.
		levelIndex = 0;
		
		iTween.FadeTo(modeTitle.gameObject, iTween.Hash("alpha", 0.5, "time", 0.1, "delay", 1.5, "easetype", "easeOutQuint"));
		iTween.FadeTo(levelselTitle.gameObject, iTween.Hash("alpha", 0, "time", 0.1, "delay", 1.5, "easetype", "easeOutQuint"));
		
		iTween.MoveTo(levelObj1.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(nextGui.gameObject, iTween.Hash("x", 1.5, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
		iTween.MoveTo(preGui.gameObject, iTween.Hash("x", -0.5, "time", 0.8, "delay", 0.2 , "easetype", "spring"));	
		
		backlevelGui.gameObject.SetActive(false);
		backMode.gameObject.SetActive(true);
		
		CheckLevelIndex();
	}
	
	/// <summary>
	/// Groups before the current index go to x −2, the current group goes to 0, and later groups go
	/// to 2. For index 3, groups 1 and 2 go to −2, group 3 to 0 and group 4 to 2. Any other value
	/// moves nothing.
	/// </summary>
	private void CheckLevelIndex()
	{
		switch(levelIndex)
		{
			case 0:
			iTween.MoveTo(group1Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group2Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group3Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group4Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			break;
			
			case 1:
			iTween.MoveTo(group1Obj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group2Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group3Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group4Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			break;
			
			case 2:
			iTween.MoveTo(group1Obj.gameObject, iTween.Hash("x", -2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group2Obj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group3Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group4Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			break;
			
			case 3:
			iTween.MoveTo(group1Obj.gameObject, iTween.Hash("x", -2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group2Obj.gameObject, iTween.Hash("x", -2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group3Obj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group4Obj.gameObject, iTween.Hash("x", 2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			break;
			
			case 4:
			iTween.MoveTo(group1Obj.gameObject, iTween.Hash("x", -2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group2Obj.gameObject, iTween.Hash("x", -2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group3Obj.gameObject, iTween.Hash("x", -2, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			iTween.MoveTo(group4Obj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2 , "easetype", "spring"));
			break;
		}
	}
	
	
    // Update is called once per frame
    void Update ()
    {
		// Clicks are ignored while any of these named overlay objects exists or the more-games
		// flag is set. Each name is searched for on every frame.
		if(GameObject.Find("LoginObj") == null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null && !MoreGameAction.ismoreGameShowing)
		{
			ButtonClick ();
		}
    }
	
	/// <summary>
	/// Each button is checked with its own if, so one click can trigger every handler whose
	/// rectangle contains the mouse. Only the mode and level back buttons also require their object
	/// to be active.
	/// </summary>
	private void ButtonClick()
	{
		//	First Page
		if(settingGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			DeTweenMenu();
			// The settings page starts sliding in 1.5 s after the title items begin to leave.
			Invoke("TweenSetting", 1.5f);
		}
		
		//	Second Page Setting
		if(backGuiSetting.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			DeTweenSetting();
			Invoke("TweenMenu", 0.8f);
		}
		
		
		if(storeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
            DeTweenMenu();
			Invoke("TweenStore", 1.5f);
		}
		
		//	Second Page Store
		if(backStoreGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
            DeTweenStore();
			Invoke("TweenMenu", 0.8f);
		}
		
		//	mode Page
		if(backMode.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && backMode.gameObject.activeInHierarchy)
		{
			DeTweenMode();
			Invoke("TweenMenu", 0.8f);
		}
		
		//	First Page
		if(playGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			DeTweenMenu();
			Invoke("TweenMode", 0.8f);
		}
		
		//	mode Page
		if(mode1Gui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			DeTweenModeObject2();
			Invoke("TweenLevel", 0.5f);
			// The mode is saved in the same frame as the click, before TweenLevel runs 0.5 s
			// later.
			PlayerPrefs.SetInt("Mode", 1);
		}
		if(mode2Gui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			DeTweenModeObject2();
			Invoke("TweenLevel", 0.5f);
			PlayerPrefs.SetInt("Mode", 2);
		}
		
		// level Page
		if(backlevelGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && backlevelGui.gameObject.activeInHierarchy)
		{
			DeTweenLevel();
			Invoke("TweenModeObject2", 0.5f);
		}
		
		// Caps the index at 4, the number of level groups. The previous button stops at 1, so
		// paging never hides every group.
		if(nextGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && levelIndex < 4)
		{
			levelIndex++;
			CheckLevelIndex();
		}
		
		if(preGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && levelIndex > 1)
		{
			levelIndex--;
			CheckLevelIndex();
		}
		
		for (int i = 1; i < levels.Length; i++)
		{
			// A level counts as locked when its texture has the same name as lockTexture.
			if(levels[i].GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && levels[i].guiTexture.texture.name != lockTexture.name)
			{
				Application.LoadLevel("VehicleSelection");
				// Stores the clicked level index for the next scene.
				PlayerPrefs.SetInt("Level", i);
			}
		}
		
		//	Second Page Setting
		if(moreGameSetGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenMoreGame();
		}
		if(moreGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenMoreGame();
		}
		if(leadGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenLeaderBoard();
		}
		if(achGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenAchievements();
		}
				
	}
	
	private void OpenFacebook()
    {
	    // Sends a message by name to an object found by name; nothing happens if it is missing.
	    if(GameObject.Find("AdController")){
			GameObject.Find ("AdController").SendMessage("ShareFB");
		}
    }
	
	private void OpenAchievements()
    {
	    if(FindObjectOfType<PeldaVioServices>()){
			FindObjectOfType<PeldaVioServices>().showAchievementsUI();
		}
    }
    
    private void OpenMoreGame(){
    		if(GameObject.Find("MoreGame")){
			GameObject.Find ("MoreGame").SendMessage("OpenMoreGame");
		}
    }
	
	private void OpenStore()
    {
	    if(GameObject.Find("AdController")){
			GameObject.Find ("AdController").SendMessage("OpenStore");
		}
    }
    
    private void OpenLeaderBoard()
    {
	    if(FindObjectOfType<PeldaVioServices>()){
			FindObjectOfType<PeldaVioServices>().showLeaderBoard();
		}
    }
	
	private void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Each axis is scaled on its own, so the 1280×800 aspect ratio is not kept on other
		// screens. A 227×97 button on a 1024×768 screen becomes 1024×227/1280 = 181.6 by
		// 768×97/800 = 93.12 pixels, with its inset origin at 0,0.
		guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
}
