using UnityEngine;

/// <summary>
/// On the rider: StuntCaller sets indexval, then ChangeIndex plays that stunt on the Animator.
/// </summary>
public class StuntManController : MonoBehaviour
{
	public static int indexval;

	private void ChangeIndex()
	{
		GetComponent<Animator>().SetInteger("stunt", indexval);
	}
}
