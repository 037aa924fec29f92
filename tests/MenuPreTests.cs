/*
 * Covers the mode-first menu: choosing a mode, paging through four level groups with next and
 * previous, per-mode level locks, and the settings and store pages.
 */
using UnityEngine;
using Xunit;

public class MenuPreTests : GameTest
{
	private static float X(string name) => Find(name).transform.position.x;

	[Fact]
	public void ModeMenuPicksAModeThenALevelWithinTheFourGroups()
	{
		Run("load MenuPre", "wait 3", "tap playGui", "wait 2", "tap mode2Gui", "wait 2");
		Assert.Equal(0, X("group1Obj"));
		Assert.True(OnScreen("levels[1]"));

		// Previous on the first group does nothing.
		Run("tap preGui", "wait 1");
		Assert.Equal(0, X("group1Obj"));
		// Each step moves the current group to x -2 and brings the next one to 0.
		Run("tap nextGui", "wait 1");
		Assert.Equal(-2, X("group1Obj"));
		Assert.Equal(0, X("group2Obj"));
		// From group 2, the third next goes past the last group and leaves group 4 in place; the
		// four previous taps below run back to group 1 the same way.
		Run("tap nextGui", "tap nextGui", "tap nextGui", "wait 1");
		Assert.Equal(0, X("group4Obj"));
		Run("tap preGui", "tap preGui", "tap preGui", "tap preGui", "wait 1");
		Assert.Equal(0, X("group1Obj"));

		Assert.Contains("JAdController: ShowAd menu", Host.Log);
		Run("tap levels[1]");
		Assert.Equal("VehicleSelection", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(2, PlayerPrefs.GetInt("Mode"));
	}

	[Fact]
	public void LevelLocksAreReadPerMode()
	{
		// Only the mode 1 key is set, so level 2 opens in mode 1 but stays locked in mode 2, and
		// tapping it there keeps MenuPre loaded.
		PlayerPrefs.SetString("isLevelM1Lock2", "false");
		Run("load MenuPre", "wait 3", "tap playGui", "wait 2", "tap mode1Gui", "wait 2");
		Assert.Equal("levels[2]", TextureOf("levels[2]"));
		Assert.Equal("lockTexture", TextureOf("levels[3]"));

		Run("tap backlevelGui", "wait 2", "tap mode2Gui", "wait 2");
		Assert.Equal("lockTexture", TextureOf("levels[2]"));
		Run("tap levels[2]");
		Assert.Equal("MenuPre", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsAndStorePagesOpenAndCloseWithTheirBackButtons()
	{
		Run("load MenuPre", "wait 3", "tap settingGui", "wait 3");
		Assert.True(OnScreen("moreGameSetGui"));
		Assert.False(OnScreen("playGui"));

		Run("tap backGuiSetting", "wait 3", "tap storeGui", "wait 3");
		Assert.False(OnScreen("moreGameSetGui"));
		Assert.True(OnScreen("buy1"));

		Run("tap backStoreGui", "wait 3");
		Assert.False(OnScreen("buy1"));
		Assert.True(OnScreen("playGui"));
	}
}
