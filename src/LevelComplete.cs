/*
 * Builds the level-complete panel when the scene starts, then checks clicks on its buttons every
 * frame. SetPage scales textures and fonts to the screen and slides the panel in. It adds this
 * run's score to the stored total and shows both, reports to PeldaVioServices, advances the saved
 * level, queues a banner and a full-screen ad, and shows the JGplusCaller buttons before making
 * sure background music exists. Progress, score and time pass between scenes through PlayerPrefs.
 * Because UnlockLevel runs on every start of this panel, each visit moves Level forward by one and
 * the next scene reads the new value.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelComplete : MonoBehaviour
{
	public GameObject levelObj;

	public GUIText detailText1;

	public GUIText detailText2;

	public GUITexture paneltop;

	public GUITexture bigSettingPanel;

	public GUITexture moreGameSetGui;

	public GUITexture soundGui;

	public GUITexture logo;

	public GUITexture backGuiSetting;

	public GUITexture leadGui;

	public GUITexture achGui;

	public GUITexture shareGui;

	public GUITexture playGui;

	public GUITexture title;

	public static int adcountC;

	/// <summary>
	/// Layout reference: sizes passed to GuiTextureSizer are pixels of a 1280 by 800 design.
	/// </summary>
	private float buildTexPageWidth = 1280f;

	private float buildTexPageHeight = 800f;

	private void Start()
	{
		this.SetPage();
	}

	private void SetPage()
	{
		// Integer division ties text size to screen width; a 1280 wide screen gives 53.
		this.detailText1.fontSize = Screen.width / 24;
		this.detailText2.fontSize = Screen.width / 24;
		this.GuiTextureSizer(this.bigSettingPanel, 700f, 439f);
		this.GuiTextureSizer(this.moreGameSetGui, 261f, 81f);
		this.GuiTextureSizer(this.playGui, 261f, 81f);
		this.GuiTextureSizer(this.soundGui, 261f, 81f);
		this.GuiTextureSizer(this.title, 975f, 51f);
		this.GuiTextureSizer(this.backGuiSetting, 261f, 81f);
		this.GuiTextureSizer(this.leadGui, 82f, 83f);
		this.GuiTextureSizer(this.achGui, 82f, 83f);
		this.GuiTextureSizer(this.shareGui, 83f, 76f);
		// Moves the panel's x to 0 over 0.8 seconds after a 0.2 second wait, with spring easing.
		iTween.MoveTo(this.levelObj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2, "easetype", "spring"));
		this.ShowDetailText();
		this.UnlockAch();
		// Runs after UnlockAch, so the services call happens while Level still holds the level
		// just finished.
		this.UnlockLevel();
		base.Invoke("ShowCBannerAds", 0.6f);
		// No visit counter here, so every visit queues a full ad; with ShowAd's 0.45 to 0.8 second
		// wait it is requested 0.9 to 1.25 seconds after start.
		base.Invoke("LoadFullAd", 0.45f);
		this.ShowGPlus();
		this.SubmitScore();
		this.LoadBgSound();
	}

	private void LoadBgSound()
	{
		// Instantiate names its copy "BGSound(Clone)", so this reuses one made earlier instead of
		// adding a second; either way it is moved to the main camera.
		if (GameObject.Find("BGSound(Clone)") == null)
		{
			GameObject sound = UnityEngine.Object.Instantiate(Resources.Load("BGSound")) as GameObject;
			sound.transform.position = Camera.main.transform.position;
		}
		else
		{
			GameObject.Find("BGSound(Clone)").transform.position = Camera.main.transform.position;
		}
	}

	private void UnlockAch()
	{
		if (UnityEngine.Object.FindObjectOfType<PeldaVioServices>())
		{
		    UnityEngine.Object.FindObjectOfType<PeldaVioServices>().UnLockAch();
		}
	}

	private void SubmitScore()
	{
		if (UnityEngine.Object.FindObjectOfType<PeldaVioServices>())
		{
		    UnityEngine.Object.FindObjectOfType<PeldaVioServices>().submitScore();
		}
	}

	private void ShowCBannerAds()
	{
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("ShowCBannerAds");
		}
	}

	private void LoadFullAd()
	{
		base.StartCoroutine(this.ShowAd("levelcom", 0.45f, 0.8f));
	}

	private IEnumerator ShowAd(string at, float xval, float yval)
	{
		// Waits a random time between xval and yval seconds, then asks JAdController, if one
		// exists, to show the ad tagged by at.
		yield return new WaitForSeconds(UnityEngine.Random.Range(xval, yval));
		if (UnityEngine.Object.FindObjectOfType<JAdController>())
		{
		    UnityEngine.Object.FindObjectOfType<JAdController>().ShowAd(at);
		}
		yield break;
	}

	private void ShowDetailText()
	{
		this.detailText1.text = "Score\nTotal Score\nTime";
		// Adds before reading back, so the shown total includes this run; e.g. Score 120 and
		// TotalScore 500 store and show 620. Each load of this scene adds Score again.
		PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("Score") + PlayerPrefs.GetInt("TotalScore"));
		this.detailText2.text = ": " + PlayerPrefs.GetInt("Score") + "\n: " + PlayerPrefs.GetInt("TotalScore") + "\n: " + PlayerPrefs.GetString("Time");
	}

	/// <summary>
	/// Marks the next level unlocked in both menus and makes it current; e.g. Level 3 in mode 2 sets
	/// "isLevelLock4" and "isLevelM2Lock4" to "false" and Level to 4.
	/// </summary>
	private void UnlockLevel()
	{
		// A missing Level key reads as 0, so a first completion unlocks level 1; a missing Mode
		// likewise produces "isLevelM0Lock" keys.
		int nextLevel = PlayerPrefs.GetInt("Level") + 1;
		PlayerPrefs.SetString("isLevelLock" + nextLevel, "false");
		PlayerPrefs.SetString("isLevelM" + PlayerPrefs.GetInt("Mode") + "Lock" + nextLevel, "false");
		PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
	}

	private void Update()
	{
		// If any of these overlays is open, no button here reacts.
		if (GameObject.Find("LoginObj") == null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null && !MoreGameAction.ismoreGameShowing)
		{
			this.ButtonClick();
		}
	}

	private void ButtonClick()
	{
		// Each button is tested in its own if, not else-if; screen rect and mouse position both
		// count pixels from the bottom-left corner.
		if (this.backGuiSetting.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("Menu");
		}
		if (this.playGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("VehicleSelection");
		}
		if (this.moreGameSetGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenMoreGame();
		}
		if (this.leadGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenLeaderBoard();
		}
		if (this.achGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenAchievements();
		}
		if (this.shareGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenFacebook();
		}
	}

	private void OpenFacebook()
	{
		if (UnityEngine.Object.FindObjectOfType<JFacebook>())
		{
		    UnityEngine.Object.FindObjectOfType<JFacebook>().PostMsg();
		}
	}

	private void OpenAchievements()
	{
		if (UnityEngine.Object.FindObjectOfType<PeldaVioServices>())
		{
		    UnityEngine.Object.FindObjectOfType<PeldaVioServices>().showAchievementsUI();
		}
	}

	private void OpenMoreGame()
	{
		if (GameObject.Find("MoreGame"))
		{
			GameObject.Find("MoreGame").SendMessage("OpenMoreGame");
		}
	}

	private void OpenStore()
	{
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("OpenStore");
		}
	}

	private void OpenLeaderBoard()
	{
		if (UnityEngine.Object.FindObjectOfType<PeldaVioServices>())
		{
		    UnityEngine.Object.FindObjectOfType<PeldaVioServices>().showLeaderBoard();
		}
	}

	private void HideGPlus()
	{
		if (UnityEngine.Object.FindObjectOfType<JGplusCaller>())
		{
		    UnityEngine.Object.FindObjectOfType<JGplusCaller>().HideButtons();
		}
	}

	private void ShowGPlus()
	{
		// Asks the JGplusCaller object, if present, to show its buttons; HideGPlus makes the
		// matching hide call.
		if (UnityEngine.Object.FindObjectOfType<JGplusCaller>())
		{
		    UnityEngine.Object.FindObjectOfType<JGplusCaller>().ShoweButtons();
		}
	}

	private void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Scales each axis on its own; e.g. the 975 by 51 title on a 1920 by 1080 screen becomes
		// 1462.5 by 68.85 pixels.
		guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / this.buildTexPageWidth), Screen.height * (textureHeight / this.buildTexPageHeight));
	}
}
