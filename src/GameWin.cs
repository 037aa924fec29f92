/*
 * Builds the level-won panel when the scene starts, then checks clicks on its buttons every frame.
 * SetPage scales each texture and font to the current screen and slides the panel in. It then adds
 * this run's score to the stored total and shows both. It queues a banner and, on alternate
 * visits, a full-screen ad, reports to PeldaVioServices and makes sure background music exists.
 * Score, total and time pass between scenes through PlayerPrefs, and Update reads clicks only
 * while no login, more-games or exit overlay is present.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameWin : MonoBehaviour
{
	public GameObject levelObj;

	public GUIText detailText1;

	public GUIText detailText2;

	public GUITexture paneltop;

	public GUITexture bigSettingPanel;

	public GUITexture moreGameSetGui;

	public GUITexture soundGui;

	public GUITexture settingTitle;

	public GUITexture logo;

	public GUITexture backGuiSetting;

	public GUITexture leadGui;

	public GUITexture achGui;

	public GUITexture shareGui;

	public GUITexture playGui;

	/// <summary>
	/// Static, so it keeps its value across scene loads and counts visits to this panel within one
	/// run of the game.
	/// </summary>
	public static int adcountC;

	/// <summary>
	/// Layout reference: sizes passed to GuiTextureSizer are pixels of a 1280 by 800 design and are
	/// scaled from it.
	/// </summary>
	private float buildTexPageWidth = 1280f;

	private float buildTexPageHeight = 800f;

	private void Start()
	{
		this.SetPage();
	}

	private void SetPage()
	{
		// Integer division ties text size to screen width: 1920 pixels wide gives 80, 1000 gives
		// 41.
		this.detailText1.fontSize = Screen.width / 24;
		this.detailText2.fontSize = Screen.width / 24;
		this.GuiTextureSizer(this.logo, 523f, 249f);
		this.GuiTextureSizer(this.bigSettingPanel, 700f, 439f);
		this.GuiTextureSizer(this.moreGameSetGui, 261f, 81f);
		this.GuiTextureSizer(this.playGui, 261f, 81f);
		this.GuiTextureSizer(this.soundGui, 261f, 81f);
		this.GuiTextureSizer(this.settingTitle, 504f, 51f);
		this.GuiTextureSizer(this.backGuiSetting, 261f, 81f);
		this.GuiTextureSizer(this.leadGui, 82f, 83f);
		this.GuiTextureSizer(this.achGui, 82f, 83f);
		this.GuiTextureSizer(this.shareGui, 83f, 76f);
		// Moves the panel's x to 0 over 0.8 seconds after a 0.2 second wait, with spring easing.
		iTween.MoveTo(this.levelObj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2, "easetype", "spring"));
		this.ShowDetailText();
		this.UnlockLevel();
		base.Invoke("ShowCBannerAds", 0.6f);
		// Starts at 0, so the first visit only raises it to 1 and the second shows the ad and
		// resets it, giving a full ad on every second win.
		if (GameWin.adcountC == 1)
		{
			// With ShowAd's random wait of 0 to 0.8 seconds, the ad request comes 0.45 to 1.25
			// seconds after the panel starts.
			base.Invoke("LoadFullAd", 0.45f);
			GameWin.adcountC = 0;
		}
		else
		{
			GameWin.adcountC++;
		}
		this.UnlockAch();
		this.SubmitScore();
		this.LoadBgSound();
	}

	private void LoadBgSound()
	{
		// Instantiate names its copy "BGSound(Clone)", so this finds one made earlier and avoids a
		// second music object; either way the object ends up at the main camera's position.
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
		base.StartCoroutine(this.ShowAd("levelwin", 0f, 0.8f));
	}

	private IEnumerator ShowAd(string at, float xval, float yval)
	{
		// Waits a random time between xval and yval seconds, then asks the scene's JAdController,
		// if one exists, to show the ad tagged by at.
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
		// TotalScore 500 store and show 620. Every load of this scene adds Score again.
		PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("Score") + PlayerPrefs.GetInt("TotalScore"));
		this.detailText2.text = ": " + PlayerPrefs.GetInt("Score") + "\n: " + PlayerPrefs.GetInt("TotalScore") + "\n: " + PlayerPrefs.GetString("Time");
	}

	private void UnlockLevel()
	{
	}

	private void Update()
	{
		// If any of these overlays is open, no button here reacts, so clicks meant for the overlay
		// do not reach the panel.
		if (GameObject.Find("LoginObj") == null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null && !MoreGameAction.ismoreGameShowing)
		{
			this.ButtonClick();
		}
	}

	private void ButtonClick()
	{
		// Each button is tested in its own if, not else-if; GetScreenRect and mousePosition both
		// measure pixels from the bottom-left corner.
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

	private void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Scales each axis on its own; e.g. 261 by 81 on a 1920 by 1080 screen gives 391.5 by
		// 109.35 pixels. Offset 0,0 puts the texture's bottom-left corner at its transform
		// position.
		guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / this.buildTexPageWidth), Screen.height * (textureHeight / this.buildTexPageHeight));
	}
}
