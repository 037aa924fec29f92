using UnityEngine;

/// <summary>
/// The more-games page on the kept MoreGame object. While it shows, the menus and panels ignore
/// taps; its close button hides it again.
/// </summary>
public class MoreGameAction : MonoBehaviour
{
	public static bool ismoreGameShowing;
	public GameObject moreGamePage;
	public GUITexture closePageGui;

	private void OpenMoreGame()
	{
		moreGamePage.SetActive(true);
		ismoreGameShowing = true;
	}

	private void Update()
	{
		if (ismoreGameShowing && closePageGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			moreGamePage.SetActive(false);
			ismoreGameShowing = false;
		}
	}
}
