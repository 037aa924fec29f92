// Stand-ins of the game's wrappers of outside services: ads (JAdController, JAdColony, JUnityAds),
// billing (JInApp), sharing (JFacebook) and Google+ (JGplusCaller). No ad network, store, Facebook
// or Google+ is reached: each request is printed and kept in Host.Log. The store answers unpaid.
using UnityEngine;

public class JAdController : MonoBehaviour
{
	public void ShowAdmob()
	{
		Host.Print("JAdController: ShowAdmob");
	}

	public void ShowAd(string at)
	{
		Host.Print("JAdController: ShowAd " + at);
	}

	private void ShowCBannerAds()
	{
		Host.Print("JAdController: ShowCBannerAds");
	}
}

public class JAdColony : MonoBehaviour
{
	public void LoadAd()
	{
		Host.Print("JAdColony: LoadAd");
	}

	public void ShowAd()
	{
		Host.Print("JAdColony: ShowAd");
	}
}

public class JUnityAds : MonoBehaviour
{
	public void GiveRewards()
	{
		Host.Print("JUnityAds: GiveRewards");
	}
}

public class JInApp : MonoBehaviour
{
	/// <summary>Nothing is paid here, so nothing is granted.</summary>
	public void PurchaseGemPack(int pack)
	{
		Host.Print("JInApp: PurchaseGemPack " + pack + " refused: unpaid");
	}
}

public class JFacebook : MonoBehaviour
{
	public void PostMsg()
	{
		Host.Print("JFacebook: PostMsg");
	}
}

public class JGplusCaller : MonoBehaviour
{
	public void ShoweButtons()
	{
		Host.Print("JGplusCaller: ShoweButtons");
	}

	public void HideButtons()
	{
		Host.Print("JGplusCaller: HideButtons");
	}
}
