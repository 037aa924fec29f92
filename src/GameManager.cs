using UnityEngine;

/// <summary>
/// Runs a level: counts the stunt pickups against the target that Loading saved, shows the
/// LevelComplete panel (GameWin on the last level) when it is reached and LevelFail on a crash,
/// and pauses the game behind the pause page.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static int picupCount;
	public GUIText counterText;
	public GUITexture pauseGui;
	public GameObject pausePage;
	public GameObject levelCompletePanel;
	public GameObject gameWinPanel;
	public GameObject levelFailPanel;
	private int target;

	private void Start()
	{
		picupCount = 0;
		PlayerPrefs.SetInt("Score", 0);
		target = PlayerPrefs.GetInt("Target");
		counterText.text = picupCount + "/" + target;
	}

	private void Update()
	{
		if (pauseGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			pausePage.SetActive(true);
			Time.timeScale = 0;
		}
	}

	private void ChangePicUpCound()
	{
		counterText.text = picupCount + "/" + target;
		if (picupCount == target)
		{
			int seconds = (int)Time.timeSinceLevelLoad;
			PlayerPrefs.SetString("Time", seconds / 60 + ":" + (seconds % 60).ToString("00"));
			// Level 10 is the last level that Loading and the menus know.
			if (PlayerPrefs.GetInt("Level") == 10)
				gameWinPanel.SetActive(true);
			else
				levelCompletePanel.SetActive(true);
		}
	}

	private void LevelFailByhit()
	{
		levelFailPanel.SetActive(true);
	}

	private void HidePausePage()
	{
		pausePage.SetActive(false);
		Time.timeScale = 1;
	}
}
