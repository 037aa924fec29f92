/*
 * Builds the level-failed panel when the scene starts, then checks clicks on its buttons every
 * frame. SetPage scales textures and fonts to the screen and slides the panel in. It then shows an
 * upgrade hint in place of scores, queues a banner and a full-screen ad, and shows the
 * JGplusCaller buttons. Nothing in this class writes score, total or level to PlayerPrefs. Clicks
 * are read only while no login, more-games or exit overlay is present.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelFail : MonoBehaviour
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
		// Integer division ties text size to screen width; detailText2 is sized but its text is
		// never set here.
		this.detailText1.fontSize = Screen.width / 24;
		this.detailText2.fontSize = Screen.width / 24;
		this.GuiTextureSizer(this.logo, 523f, 249f);
		this.GuiTextureSizer(this.bigSettingPanel, 700f, 439f);
		this.GuiTextureSizer(this.moreGameSetGui, 261f, 81f);
		this.GuiTextureSizer(this.playGui, 261f, 81f);
		this.GuiTextureSizer(this.soundGui, 261f, 81f);
		this.GuiTextureSizer(this.settingTitle, 623f, 51f);
		this.GuiTextureSizer(this.backGuiSetting, 261f, 81f);
		this.GuiTextureSizer(this.leadGui, 82f, 83f);
		this.GuiTextureSizer(this.achGui, 82f, 83f);
		this.GuiTextureSizer(this.shareGui, 83f, 76f);
		// Moves the panel's x to 0 over 0.8 seconds after a 0.2 second wait, with spring easing.
		iTween.MoveTo(this.levelObj.gameObject, iTween.Hash("x", 0, "time", 0.8, "delay", 0.2, "easetype", "spring"));
		this.ShowDetailText();
		this.UnlockLevel();
		base.Invoke("ShowCBannerAds", 0.6f);
		// Queued on every visit; with ShowAd's 0 to 0.8 second wait the request comes 0.45 to 1.25
		// seconds after start.
		base.Invoke("LoadFullAd", 0.45f);
		this.ShowGPlus();
	}

	private void UnlockAch()
	{
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("UnlockAchievement");
		}
	}

	private void SubmitScore()
	{
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("SubmitScore");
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
		base.StartCoroutine(this.ShowAd("levelfail", 0f, 0.8f));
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
		// Sets a fixed two-line hint and reads nothing from PlayerPrefs.
		this.detailText1.text = "Upgrade Your Bike \nTo Perform Stunt Better";
	}

	private void UnlockLevel()
	{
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
		// Sharing goes through JFacebook, as on the other panels.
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
		if (UnityEngine.Object.FindObjectOfType<PeldaVioServices>())
		{
		    UnityEngine.Object.FindObjectOfType<PeldaVioServices>().showLeaderBoard();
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
		if (UnityEngine.Object.FindObjectOfType<JGplusCaller>())
		{
		    UnityEngine.Object.FindObjectOfType<JGplusCaller>().ShoweButtons();
		}
	}

	private void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Scales each axis on its own; e.g. the 623 by 51 title on a 1920 by 1080 screen becomes
		// 934.5 by 68.85 pixels.
		guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / this.buildTexPageWidth), Screen.height * (textureHeight / this.buildTexPageHeight));
	}
}
