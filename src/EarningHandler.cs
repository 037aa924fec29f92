using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps whose earnings these are: the signed-in account, or "" when nobody is signed in.
/// </summary>
public class EarningHandler : MonoBehaviour
{
	public string userId = "";

	public IEnumerator CheckUser(string id)
	{
		userId = id;
		yield break;
	}
}
