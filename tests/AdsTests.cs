using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>A web server folder of the test's own, with a config naming this app.</summary>
	private static string Config(string appId, string shouldShow)
	{
		string folder = Path.Combine(Path.GetTempPath(), "www-" + Guid.NewGuid());
		string file = Path.Combine(folder, "games.example", "mobilegames", "datagames", "bikewheeling2016.xml");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "<GameName><bigAdToShow appName=\"A\" appId=\"" + appId + "\" comId=\"com.test.\" shouldUse=\"false\" /><moregames shouldShow=\"" + shouldShow + "\" /></GameName>");
		Directory.CreateDirectory(Path.Combine(folder, "images.example", "allurl-mg"));
		File.WriteAllText(Path.Combine(folder, "images.example", "allurl-mg", "appBigAd.jpg"), "");
		Environment.SetEnvironmentVariable("WWW_FOLDER", folder);
		// Returns the config path so a test can rewrite it mid-run.
		return file;
	}

	[Theory]
	[InlineData("Menu")]
	[InlineData("MenuPre")]
	public void BigAdSlidesInAndItsFirstCloseOpensTheLink(string menu)
	{
		Environment.SetEnvironmentVariable("WWW_FOLDER", WebFolder());
		Run("wait 1", "load " + menu, "wait 3");
		Assert.Equal(0, Find("BigAd").transform.position.x);
		Assert.Equal("othergameBigAd.jpg", TextureOf("smallBannerTexture"));

		// Two OpenURL lines are expected: one from the banner tap and one from the first close.
		Run("tap smallBannerTexture", "tap closeGui");
		Assert.Equal(2, Host.Log.FindAll(line => line == "OpenURL market://details?id=com.example.othergame").Count);
		Assert.True(OnScreen("closeGui"));

		// The second close slides the ad out to x -5 and opens no further link, so the count stays
		// at two.
		Run("tap closeGui", "wait 2");
		Assert.Equal(-5, Find("BigAd").transform.position.x);
		Assert.Equal(2, Host.Log.FindAll(line => line.StartsWith("OpenURL")).Count);
	}

	[Fact]
	public void ClosingTheBigAdReadsTheConfigAgain()
	{
		BigAdHandler.adCount = 1;
		string config = Config("app", "true");
		Run("wait 1", "load Menu", "wait 3");
		// The link is comId plus appId, so after this rewrite com.test.other can only appear if
		// closing leads to a fresh read of the config.
		File.WriteAllText(config, File.ReadAllText(config).Replace("\"app\"", "\"other\""));
		Run("tap closeGui", "wait 2", "load Menu", "wait 3", "tap smallBannerTexture");

		Assert.Contains("OpenURL market://details?id=com.test.other", Host.Log);
	}

	[Theory]
	[InlineData("thegame", "true")]
	[InlineData("app", "false")]
	[InlineData(null, null)]
	public void NoBigAdForTheGamesOwnAppAHiddenConfigOrNoServer(string appId, string shouldShow)
	{
		// With appId null no folder is set, so the config request fails.
		if (appId != null)
			Config(appId, shouldShow);
		Run("wait 1", "load Menu", "wait 3", "tap closeGui");

		Assert.Equal(-5, Find("BigAd").transform.position.x);
		// Find returns active objects only, so null means the close button is hidden or gone.
		Assert.Null(Find("closeGui"));
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("OpenURL"));
	}

	[Fact]
	public void AdButtonsLoadShowAndRewardThenHide()
	{
		Run("load Menu", "wait 3", "tap adColonyLoad");
		Assert.Contains("JAdColony: LoadAd", Host.Log);
		// The load button is no longer found once it has been tapped.
		Assert.Null(Find("adColonyLoad"));

		Run("tap adColonyShow", "tap adColonyHide");
		Assert.Contains("JAdColony: ShowAd", Host.Log);
		Assert.Contains("JUnityAds: GiveRewards", Host.Log);
	}
}
