using UnityEngine;

/// <summary>
/// Shows the signed-in player's icon (1), or its default art when signed out (0).
/// </summary>
public class GoogleAvatar : MonoBehaviour
{
	public Texture defaultTexture;

	public void SetAvatar(int index, Texture2D icon)
	{
		guiTexture.texture = index == 1 ? icon : defaultTexture;
	}
}
