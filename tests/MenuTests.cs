/*
 * Covers the main menu: the opening layout with locked levels and music, level select, lock
 * strings, the store, settings, sign-in and the more-games page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensWithLockedLevelsAndMusic()
	{
		Run("load Menu", "wait 3");

		Assert.All(new[] { "playGui", "storeGui", "settingsGui", "moreGui", "signIn" }, button => Assert.True(OnScreen(button), button));
		Assert.Equal("levels[1]", TextureOf("levels[1]"));
		// Enumerable.Range(2, 9) covers levels 2 through 10, all locked with no saved preferences.
		Assert.All(Enumerable.Range(2, 9), i => Assert.Equal("lockTexture", TextureOf("levels[" + i + "]")));
		Assert.NotNull(Find("BGSound(Clone)"));
		Assert.Contains("JGplusCaller: ShoweButtons", Host.Log);
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevelsOnlyAndGoesBack()
	{
		// Tapping a locked level keeps Menu loaded.
		Run("load Menu", "wait 3", "tap playGui", "wait 2", "tap levels[2]");
		Assert.Equal("Menu", Application.loadedLevelName);

		Run("tap backGui", "wait 3");
		Assert.True(OnScreen("playGui"));
		Assert.False(OnScreen("levels[1]"));

		Run("tap playGui", "wait 2", "tap levels[1]");
		Assert.Equal("VehicleSelection", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	[Theory]
	[InlineData("false", true)]
	[InlineData("true", false)]
	public void LevelLockIsReadFromTheSavedString(string saved, bool unlocked)
	{
		// The saved string decides the lock: "false" opens the level, "true" keeps it locked.
		PlayerPrefs.SetString("isLevelLock3", saved);
		Run("load Menu", "wait 3", "tap playGui", "wait 3");
		Assert.Equal(unlocked ? "levels[3]" : "lockTexture", TextureOf("levels[3]"));

		Run("tap levels[3]");
		Assert.Equal(unlocked ? "VehicleSelection" : "Menu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreAsksForEachPackAndGrantsNothingUnpaid()
	{
		// Unpaid purchases are refused and write no isLevel preference, so level 2 is still locked
		// after a reload.
		Run("load Menu", "wait 3", "tap storeGui", "wait 2", "tap buy1", "tap buy3");

		Assert.Contains("JInApp: PurchaseGemPack 1 refused: unpaid", Host.Log);
		Assert.Contains("JInApp: PurchaseGemPack 3 refused: unpaid", Host.Log);
		Assert.DoesNotContain(Host.Prefs, pref => pref.Key.StartsWith("isLevel"));
		Run("load Menu", "wait 1");
		Assert.Equal("lockTexture", TextureOf("levels[2]"));
	}

	[Fact]
	public void SettingsRatesTheGameAndTogglesSignIn()
	{
		Run("load Menu", "wait 3", "tap settingsGui", "wait 2", "tap ratebtn");
		Assert.Contains("OpenURL market://details?id=com.galrotor.bikewheeling2016", Host.Log);

		// The settings button toggles: the first tap connects and shows the sign-out image, the
		// second disconnects and shows the sign-in image.
		Run("tap signOut_Setting");
		Assert.True(Object.FindObjectOfType<PeldaVioServices>().isAlreadyConnected());
		Assert.Equal("signOut_Image", TextureOf("signOut_Setting"));

		Run("tap signOut_Setting");
		Assert.False(Object.FindObjectOfType<PeldaVioServices>().isAlreadyConnected());
		Assert.Equal("signIn_Image", TextureOf("signOut_Setting"));
	}

	[Fact]
	public void SignInFromTheMenuTellsEveryListener()
	{
		// One sign-in updates the menu button, avatar, user id and settings button together.
		Run("load Menu", "wait 3", "tap signIn");

		Assert.Contains("Connected!", Host.Log);
		Assert.Equal("signedInTexture", TextureOf("signIn"));
		Assert.Equal("playerIcon", TextureOf("googleAvatar"));
		Assert.Equal("player@example.com", Object.FindObjectOfType<EarningHandler>().userId);
		Assert.Equal("signOut_Image", TextureOf("signOut_Setting"));
		// Two seconds after sign-in the sign-in button is off screen, and it stays off after the
		// menu reloads.
		Run("wait 2");
		Assert.False(OnScreen("signIn"));

		Run("load Menu", "wait 3");
		Assert.False(OnScreen("signIn"));
	}

	[Fact]
	public void MoreGamesPageHoldsTheMenuUntilClosed()
	{
		Run("load Menu", "wait 3", "tap moreGui");
		Assert.True(OnScreen("MoreGameP"));

		// While the more-games page is open, tapping playGui leaves the menu as it is.
		Run("tap playGui", "wait 2");
		Assert.True(OnScreen("playGui"));

		Run("tap closePageGui");
		Assert.Null(Find("MoreGameP"));
		// After the page closes, playGui opens level select and moves the main buttons off screen.
		Run("tap playGui", "wait 3");
		Assert.False(OnScreen("playGui"));
		Assert.True(OnScreen("levels[1]"));
	}
}
