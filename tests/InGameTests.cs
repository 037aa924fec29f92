/*
 * Plays levels through the Loading scene and checks stunt targets, pickups, scoring,
 * level-complete and game-win panels, crashes, enemies, pause and each panel's buttons. The Level,
 * Mode, Score and TotalScore preferences pass state between scenes.
 */
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
	[Fact]
	public void LoadingShowsTheTargetThenStartsTheLevel()
	{
		PlayerPrefs.SetInt("Level", 1);
		Run("load Loading");
		Assert.Contains("Do Atleast 1 Stunt", TextOf("helpText"));
		Assert.Contains("JAdController: ShowAdmob", Host.Log);

		// The switch to InGame comes after 3.5 and by 4.5 seconds of waiting.
		Run("wait 3.5");
		Assert.Equal("Loading", Application.loadedLevelName);
		Run("wait 1");
		Assert.Equal("InGame", Application.loadedLevelName);
		// The counter reads picked/target.
		Assert.Equal("0/1", TextOf("counterText"));
	}

	/// <summary>
	/// Cases pair a level with the stunt count that Loading shows for it.
	/// </summary>
	[Theory]
	[InlineData(4, 2)]
	[InlineData(9, 4)]
	[InlineData(11, 1)]
	public void TheLevelNeedsTheStuntsLoadingShows(int level, int target)
	{
		PlayerPrefs.SetInt("Level", level);
		Run("load Loading");
		Assert.Contains("Do Atleast " + target + " Stunt", TextOf("helpText"));
		Run("wait 5");

		// One stunt short of the target must not bring up the panel.
		for (int i = 1; i < target; i++)
			Run("trigger Stunt" + i + " BikeWheeler");
		Assert.Equal(target - 1 + "/" + target, TextOf("counterText"));
		Assert.Null(Find("levelCompletePanel"));

		Run("trigger Stunt" + target + " BikeWheeler");
		Assert.Equal(target + "/" + target, TextOf("counterText"));
		Assert.NotNull(Find("levelCompletePanel"));
	}

	[Fact]
	public void StuntPickupScoresAndPlaysTheStunt()
	{
		Play(1);
		// The pickup position is read first because Find returns null for the pickup once it is
		// collected.
		Vector3 pickup = Find("Stunt1").transform.position;
		Run("trigger Stunt1 BikeWheeler");

		Assert.Equal(100, PlayerPrefs.GetInt("Score"));
		Assert.Equal(pickup.x, Find("CamEffect(Clone)").transform.position.x);
		Assert.Contains("play cam", Host.Log);
		Assert.Equal(1, Find("BikeWheeler").GetComponent<Animator>().GetInteger("stunt"));
		Assert.Null(Find("Stunt1"));

		// Triggering the collected stunt again leaves the score at 100, so each pickup scores
		// once.
		Run("trigger Stunt1 BikeWheeler");
		Assert.Equal(100, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void OnlyTheBikeCollectsAStunt()
	{
		Play(1);
		// A Track trigger scores nothing and leaves the pickup in place.
		Run("trigger Stunt1 Track");

		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
		Assert.NotNull(Find("Stunt1"));
		Assert.Equal("0/1", TextOf("counterText"));
	}

	[Fact]
	public void LevelCompleteAddsTheScoreAndUnlocksTheNextLevelInBothMenus()
	{
		PlayerPrefs.SetInt("TotalScore", 250);
		PlayerPrefs.SetInt("Mode", 2);
		Play(3);
		// Waiting 61 seconds makes the time 1:01, and the total is 250 plus the level's 100, which
		// gives 350.
		Run("wait 61", "trigger Stunt1 BikeWheeler", "wait 2");

		Assert.Equal(0, Find("levelObj").transform.position.x);
		Assert.Equal(": 100\n: 350\n: 1:01", TextOf("detailText2"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		// Both lock keys open: isLevelLockN for Menu and isLevelM{mode}LockN for MenuPre, here
		// with mode 2.
		Assert.Equal("false", PlayerPrefs.GetString("isLevelLock4"));
		Assert.Equal("false", PlayerPrefs.GetString("isLevelM2Lock4"));
		Assert.Contains("JAdController: ShowAd levelcom", Host.Log);
		Assert.Contains("JAdController: ShowCBannerAds", Host.Log);

		Run("tap backGuiSetting", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Run("tap playGui", "wait 3");
		// An unlocked level shows its own texture rather than lockTexture.
		Assert.Equal("levels[4]", TextureOf("levels[4]"));
	}

	[Fact]
	public void ScoreStartsAtZeroEachLevel()
	{
		PlayerPrefs.SetInt("Score", 900);
		Play(1);
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void GameWinOnTheLastLevelUnlocksNothingAndAdsEverySecondWin()
	{
		CompleteLevel(10, 3);
		Assert.NotNull(Find("gameWinPanel"));
		Assert.Null(Find("levelCompletePanel"));
		Assert.Equal(10, PlayerPrefs.GetInt("Level"));
		// An unset string preference reads as "", so nothing past level 10 was unlocked.
		Assert.Equal("", PlayerPrefs.GetString("isLevelLock11"));
		Assert.DoesNotContain("JAdController: ShowAd levelwin", Host.Log);

		CompleteLevel(10, 3);
		Assert.Contains("JAdController: ShowAd levelwin", Host.Log);
		// Two wins of three stunts at 100 each add up to 600.
		Assert.Equal(600, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void CrashSwapsTheBikeForARagdollAndFailsTheLevel()
	{
		Play(1);
		// The bike's position is read before the crash removes it.
		Vector3 bike = Find("BikeWheeler").transform.position;
		Run("trigger HitDetector Track", "wait 2");

		Assert.Equal(bike.x, Find("BikeWheelerRag(Clone)").transform.position.x);
		Assert.Null(Find("BikeWheeler"));
		Assert.Contains("Upgrade Your Bike", TextOf("detailText1"));
		Assert.Equal(0, Find("levelObj").transform.position.x);
		Assert.Contains("JAdController: ShowAd levelfail", Host.Log);
	}

	[Fact]
	public void EnemyHitByBigFootBecomesARagdollOnce()
	{
		Play(1);
		Vector3 skeleton = Find("Skeleton").transform.position;
		Run("trigger Skeleton BikeWheeler");
		Assert.NotNull(Find("Skeleton"));

		// The bike leaves the enemy alive; the second BigFoot trigger must not play the clip
		// again.
		Run("trigger Skeleton BigFoot", "trigger Skeleton BigFoot");
		Assert.Equal(skeleton.x, Find("SkeletonRagdoll(Clone)").transform.position.x);
		Assert.Contains("play dieClip", Host.Log);
		Assert.Null(Find("Skeleton"));
		Assert.Single(Host.Log, line => line == "play dieClip");
	}

	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		Play(1);
		// Collecting Stunt1 completes level 1, then pausing stops time, so the panel's tween,
		// which runs on scaled time, stays at -1.5 for the whole wait.
		Run("trigger Stunt1 BikeWheeler", "tap pauseGui", "wait 3");
		Assert.NotNull(Find("pausePage"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(-1.5f, Find("levelObj").transform.position.x);
		Assert.DoesNotContain("JAdController: ShowCBannerAds", Host.Log);

		// After resuming, the panel slides to 0 and the banner ad follows.
		Run("tap resume", "wait 2");
		Assert.Null(Find("pausePage"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Find("levelObj").transform.position.x);
		Assert.Contains("JAdController: ShowCBannerAds", Host.Log);
	}

	[Theory]
	[InlineData("retry", "Loading")]
	[InlineData("backGuiSetting", "Menu")]
	public void PausePageLeavesWithTimeRunning(string button, string scene)
	{
		Play(1);
		Run("tap pauseGui", "tap " + button);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(10, 3)]
	[InlineData(1, 0)]
	public void EachPanelsButtonsReachTheirTargets(int level, int stunts)
	{
		// The three cases reach the level-complete panel, the game-win panel on level 10, and,
		// with no stunts, the failure panel after a crash.
		CompleteLevel(level, stunts);
		if (stunts == 0)
			Run("trigger HitDetector Track", "wait 2");
		Run("tap shareGui", "tap leadGui", "tap achGui");
		Assert.Contains("JFacebook: PostMsg", Host.Log);
		Assert.Contains("Connected!", Host.Log);
		Assert.Contains(Host.Log, line => line.StartsWith("Achievements:"));

		Run("tap moreGameSetGui");
		Assert.True(MoreGameAction.ismoreGameShowing);
		// While the more-games page is open, playGui leaves the scene unchanged; only after
		// closePageGui does it lead to VehicleSelection.
		Run("tap playGui");
		Assert.Equal("InGame", Application.loadedLevelName);
		Run("tap closePageGui", "tap playGui");
		Assert.Equal("VehicleSelection", Application.loadedLevelName);
	}
}
