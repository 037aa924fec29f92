/*
 * xUnit tests that drive the game through scripted commands passed to Run, then check the text in
 * Host.Log and the state of the shared Google Play manager. They cover signing in before the
 * leaderboard is shown, one achievement per stage level, nothing reported while signed out, and
 * the accounts dialog. They also cover a failed connection resetting the UI, pending gifts and the
 * advertising id. Fake device state is set through AndroidDevice before the commands that read it.
 */
using UnityEngine;
using Xunit;

public class PlayGamesTests : GameTest
{
	private const string LeaderBoard = "CgkIs7bs4Z8XEAIQBQ";

	/// <summary>
	/// Read fresh on each access, so assertions see whatever the scripted run left in the
	/// singleton.
	/// </summary>
	private static GooglePlayManager Service => SA_Singleton<GooglePlayManager>.instance;

	[Fact]
	public void LeaderboardButtonSignsInFirstThenShowsTheBoard()
	{
		// The first tap only signs in, which is why no leaderboard line may appear until the
		// second tap.
		Run("load MenuPre", "wait 3", "tap leadGui");
		Assert.Contains("Connected!", Host.Log);
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Leaderboard"));

		Run("tap leadGui");
		Assert.Contains("Leaderboard " + LeaderBoard + ":", Host.Log);
	}

	[Fact]
	public void SignedInLevelCompleteUnlocksItsAchievementAndSubmitsTheTotal()
	{
		// The stored total starts at 50 and 150 is expected on the board, so completing level 1
		// adds 100 before the total is submitted.
		PlayerPrefs.SetInt("TotalScore", 50);
		Run("wait 1");
		SignIn();
		CompleteLevel(1, 1);

		Assert.Equal("UNLOCKED", Service.GetAchievement("CgkIs7bs4Z8XEAIQAA").state);
		Run("tap leadGui");
		Assert.Contains("Leaderboard " + LeaderBoard + ": player@example.com 150", Host.Log);

		Run("load MenuPre", "wait 3", "tap achGui");
		Assert.Contains("Achievements: CgkIs7bs4Z8XEAIQAA UNLOCKED", Host.Log);
	}

	[Theory]
	[InlineData(1, 1, "CgkIs7bs4Z8XEAIQAA")]
	[InlineData(2, 1, null)]
	[InlineData(4, 2, "CgkIs7bs4Z8XEAIQAQ")]
	[InlineData(5, 3, "CgkIs7bs4Z8XEAIQAg")]
	[InlineData(8, 3, "CgkIs7bs4Z8XEAIQAw")]
	[InlineData(10, 3, "CgkIs7bs4Z8XEAIQBA")]
	public void EachStageLevelUnlocksItsAchievement(int level, int stunts, string achievement)
	{
		Run("wait 1");
		SignIn();
		CompleteLevel(level, stunts);

		// Level 2 expects no achievement at all, but the leaderboard entry must still exist for
		// every level.
		Assert.Equal(achievement == null ? 0 : 1, Service.achievements.Count);
		if (achievement != null)
			Assert.Equal("UNLOCKED", Service.GetAchievement(achievement).state);
		Assert.NotNull(Service.GetLeaderBoard(LeaderBoard));
	}

	[Fact]
	public void NothingIsSubmittedOrUnlockedWhileSignedOut()
	{
		// No SignIn here, so completion runs while signed out.
		CompleteLevel(1, 1);

		Assert.Empty(Service.achievements);
		Assert.Null(Service.GetLeaderBoard(LeaderBoard));
		Assert.DoesNotContain("Connected!", Host.Log);
	}

	[Fact]
	public void AccountsDialogSignsInWithTheFirstAccountOnYes()
	{
		Run("wait 1", "send AdController GetAccs", "dialog no");
		Assert.Contains(Host.Log, line => line.StartsWith("Dialog Accounts Loaded") && line.Contains("player@example.com"));
		Assert.DoesNotContain("Connected!", Host.Log);

		// Only the yes answer connects, with the first listed account becoming the email id.
		Run("send AdController GetAccs", "dialog yes");
		Assert.Contains("Connected!", Host.Log);
		Assert.Equal("player@example.com", Object.FindObjectOfType<PeldaVioServices>().getEmailId());
	}

	[Fact]
	public void FailedConnectionResetsTheListenersAsASignOutDoes()
	{
		Run("load Menu", "wait 3", "tap signIn", "tap settingsGui", "wait 2", "tap signOut_Setting");
		// The first tap signed out, so this flag makes the following sign-in attempt fail.
		AndroidDevice.FailNextConnection = true;
		Run("tap signOut_Setting");

		Assert.Contains("Cnnection failed with code: NETWORK_ERROR", Host.Log);
		Assert.Equal("signedOutTexture", TextureOf("signIn"));
		Assert.Equal("defaultTexture", TextureOf("googleAvatar"));
		Assert.Equal("", Object.FindObjectOfType<EarningHandler>().userId);
		Assert.Equal("signIn_Image", TextureOf("signOut_Setting"));
	}

	[Fact]
	public void PendingGiftsAreOfferedOnSignInAndTakenOnYes()
	{
		AndroidDevice.PendingRequests.Add(new GPGameRequest());
		Run("wait 1");
		SignIn();
		Assert.Contains(Host.Log, line => line.StartsWith("Dialog Pending Gifts Detected"));

		Run("dialog no");
		// Declining leaves the request pending, and signing in again offers it once more.
		Assert.Single(AndroidDevice.PendingRequests);
		SignIn();
		Run("dialog yes");
		Assert.Empty(AndroidDevice.PendingRequests);
	}

	[Fact]
	public void AdvertisingIdIsShownOrItsFailure()
	{
		Run("wait 1", "send AdController RequestAdvertisingId");
		Assert.Contains("Message Succeeded: Advertising Id: " + AndroidDevice.AdvertisingId, Host.Log);

		// A null id sends the request down its failure path.
		AndroidDevice.AdvertisingId = null;
		Run("send AdController RequestAdvertisingId");
		Assert.Contains("Message Failed: Advertising Id failed to loaed", Host.Log);
	}
}
