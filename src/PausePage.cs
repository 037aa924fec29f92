/*
 * Runs a pause overlay: Start scales six GUITexture elements from a 1280×800 layout, and Update
 * polls clicks while no overlay object exists. The buttons return to the menu, reload through the
 * loading scene, resume by messaging the game manager, or open more games.
 */
using System;
using UnityEngine;

public class PausePage : MonoBehaviour
{
	
	public GUITexture bigSettingPanel;
	public GUITexture moreGameSetGui;
	public GUITexture retry;
	public GUITexture settingTitle;
	public GUITexture backGuiSetting;
	public GUITexture resume;
	private float buildTexPageWidth = 1280.0f;
	private float buildTexPageHeight = 800.0f;

    // Use this for initialization
    void Start ()
    {
		SetPage ();
    }
	
	private void SetPage()
	{
		GuiTextureSizer (bigSettingPanel, 700f, 439f);
		GuiTextureSizer (moreGameSetGui, 261, 81);
		GuiTextureSizer (resume, 261f, 81f);
		GuiTextureSizer (retry, 261f, 81f);
		GuiTextureSizer (settingTitle, 345, 51);
		GuiTextureSizer (backGuiSetting, 261, 81);
	}

    // Update is called once per frame
    void Update ()
    {
		if(GameObject.Find("LoginObj") == null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null)
		{
			ButtonClick ();
		}
    }
	
	private void ButtonClick()
	{
		//	Second Page Setting
		if(backGuiSetting.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			// Time scale is set back to 1 before the scene changes so the new scene does not start
			// with an altered time scale.
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
		}
		if(retry.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Time.timeScale = 1;
			Application.LoadLevel("Loading");
		}
		
		if(resume.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			// GameObject.Find returns null if no object named GameManager exists, and SendMessage
			// then throws NullReferenceException.
			GameObject.Find("GameManager").SendMessage("HidePausePage");
		}
		if(moreGameSetGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			this.OpenMoreGame();
		}
		
	}
	
	private void OpenMoreGame(){
		
		if(GameObject.Find("MoreGame")){
			GameObject.Find ("MoreGame").SendMessage("OpenMoreGame");
		}
	}
	
	private void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		
		// Scales each axis from the 1280×800 reference size to the current screen, so the aspect
		// ratio is not kept.
		guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
}
