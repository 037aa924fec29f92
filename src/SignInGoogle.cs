using UnityEngine;

/// <summary>
/// The sign-in button's art, told by PeldaVioServices: 1 when the player is signed in, 0 when not.
/// </summary>
public class SignInGoogle : MonoBehaviour
{
	public Texture signedOutTexture;
	public Texture signedInTexture;

	public void ChangeTextureTo(int index)
	{
		guiTexture.texture = index == 1 ? signedInTexture : signedOutTexture;
	}
}
