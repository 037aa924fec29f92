/*
 * Shows a loading screen before the InGame scene. On start it calls JAdController's ShowAdmob and
 * scales the artwork. It works out from the saved Level how many stunts the level needs, stores
 * that count as "Target" in PlayerPrefs and writes it into the help text. Four seconds later it
 * loads InGame.
 */
using System;
using UnityEngine;

public class Loading : MonoBehaviour
{
	public GUITexture bike;

	public GUITexture wheeling;

	public GUITexture sixteenGui;

	public GUITexture loading;

	public GUITexture panel;

	public GUIText helpText;

	private int targetsToFinish;

	private float buildTexPageWidth = 1280f;

	private float buildTexPageHeight = 800f;

	private void Start()
	{
		if (UnityEngine.Object.FindObjectOfType<JAdController>())
		{
		    UnityEngine.Object.FindObjectOfType<JAdController>().ShowAdmob();
		}
		this.helpText.fontSize = Screen.width / 24;
		this.GuiTextureSizer(this.panel, 700f, 439f);
		this.GuiTextureSizer(this.bike, 249f, 83f);
		this.GuiTextureSizer(this.wheeling, 502f, 83f);
		this.GuiTextureSizer(this.sixteenGui, 251f, 51f);
		// Must come before the next two lines, which read targetsToFinish; until it runs the field
		// is 0.
		this.SetTargetToFinish();
		PlayerPrefs.SetInt("Target", this.targetsToFinish);
		this.ShowHelpText();
		this.GuiTextureSizer(this.loading, 570f, 96f);
		// InGame loads four seconds after start whatever the player does.
		base.Invoke("LoadInGame", 4f);
		this.RequestFullAd();
	}

	private void SetTargetToFinish()
	{
		// Levels 0 to 3 and any level not listed need 1; e.g. Level 6 gives 4, so the help text
		// says "Do Atleast 4 Stunt".
		switch (PlayerPrefs.GetInt("Level"))
		{
		case 0:
			this.targetsToFinish = 1;
			break;
		case 1:
			this.targetsToFinish = 1;
			break;
		case 2:
			this.targetsToFinish = 1;
			break;
		case 3:
			this.targetsToFinish = 1;
			break;
		case 4:
			this.targetsToFinish = 2;
			break;
		case 5:
			this.targetsToFinish = 3;
			break;
		case 6:
			this.targetsToFinish = 4;
			break;
		case 7:
			this.targetsToFinish = 4;
			break;
		case 8:
			this.targetsToFinish = 3;
			break;
		case 9:
			this.targetsToFinish = 4;
			break;
		case 10:
			this.targetsToFinish = 3;
			break;
		default:
			this.targetsToFinish = 1;
			break;
		}
	}

	private void ShowHelpText()
	{
		this.helpText.text = "To Make Stunt Pick Up\n Camera Symbol.\n\nDo Atleast " + this.targetsToFinish + " Stunt\nTo Complete Level.";
	}

	private void RequestFullAd()
	{
	}

	private void LoadInGame()
	{
		Application.LoadLevel("InGame");
	}

	private void Update()
	{
	}

	private void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Scales each axis on its own; e.g. the 570 by 96 loading bar on a 1280 by 800 screen
		// keeps exactly that size.
		guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / this.buildTexPageWidth), Screen.height * (textureHeight / this.buildTexPageHeight));
	}
}
