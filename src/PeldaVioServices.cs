/*
 * Connects the game to Google Play Games through the plugin singletons GooglePlayConnection and
 * GooglePlayManager. Start registers string-named listeners and static action handlers, and
 * OnDestroy removes them when those singletons still exist. Other scripts reach the component
 * through the static instance and call SignIn, SignOut, submitScore, UnLockAch and the show
 * methods. Several of these act only while the connection state is STATE_CONNECTED. Connection
 * results come back through ActionConnectionResultReceived, which pushes sign-in or sign-out state
 * to any SignInGoogle, GoogleAvatar, EarningHandler and Menu found in the scene. Scores and levels
 * are read from the PlayerPrefs keys TotalScore and Level at call time.
 */
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

/// <summary>
/// Start assigns the static instance, so with several copies in a scene the last one to start is
/// the one others reach.
/// </summary>
public class PeldaVioServices : AndroidNativeExampleBase
{
	/// <summary>
	/// The board's name; scores are submitted, shown and reset by LEADERBOARD_ID, the one board.
	/// </summary>
	private const string LEADERBOARD_NAME = "leaderboard_the_highest_runner";
    /// <summary>
    /// Payload string attached to each gift sent by SendGiftRequest.
    /// </summary>
    private const string PIE_GIFT_ID = "Pie";
    private const string LEADERBOARD_ID = "CgkIs7bs4Z8XEAIQBQ";
    /// <summary>
    /// One id serves several roles: UnLockAch unlocks it at Level 10, incrementAchievement adds
    /// steps to it, ResetAchievement resets it, and OnAchievmnetsLoadedInfoListner looks it up.
    /// </summary>
    private const string INCREMENTAL_ACHIEVEMENT_ID = "CgkIs7bs4Z8XEAIQBA";
    private Texture defaulttexture;
	/// <summary>
	/// Assigned in the inspector and passed as the gift image in SendGiftRequest.
	/// </summary>
	public Texture2D pieIcon;
	/// <summary>
	/// Null until this component's Start has run, so scripts that read it in their own Start depend
	/// on Unity's start order.
	/// </summary>
	public static PeldaVioServices instance;

    /// <summary>
    /// The closing state check means that a connection made before these listeners were added still
    /// reaches OnPlayerConnected.
    /// </summary>
    void Start()
	  {
        instance = this;
        // These string-keyed listeners are paired with removeEventListener calls in OnDestroy.
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", new EventHandlerFunction(OnPlayerConnected));
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_disconnected", new EventHandlerFunction(OnPlayerDisconnected));
        // This handler drives the sign-in and sign-out notifications to other scene objects.
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        SA_Singleton<GooglePlayManager>.instance.addEventListener("achievement_updated", new DataEventHandlerFunction(OnAchievementUpdated));
        SA_Singleton<GooglePlayManager>.instance.addEventListener("score_submited", new DataEventHandlerFunction(OnScoreSubmited));
        SA_Singleton<GooglePlayManager>.instance.addEventListener("score_request_received", new EventHandlerFunction(OnScoreUpdated));

        //Gifs and Request
        GooglePlayManager.ActionSendGiftResultReceived += OnGiftResult;
        GooglePlayManager.ActionPendingGameRequestsDetected += OnPendingGiftsDetected;
        GooglePlayManager.ActionGameRequestsAccepted += OnGameRequestAccepted;
        GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
        GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;
        // This listener stays for the component's lifetime, unlike the one loadAchievements adds,
        // which removes itself.
        SA_Singleton<GooglePlayManager>.instance.addEventListener("achievements_loaded", new EventHandlerFunction(this.OnAchievmnetsLoadedInfoListner));
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            this.OnPlayerConnected();
        }
    }

    /// <summary>
    /// Toggles the connection, disconnecting when connected and connecting in any other state,
    /// after logging the current state.
    /// </summary>
    void ConncetButtonPress()
    {
        Debug.Log("GooglePlayManager State  -> " + GooglePlayConnection.state.ToString());
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayConnection>.instance.disconnect();
        }
        else
        {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }
    /// <summary>
    /// Connects without checking the current state, unlike showLeaderBoard.
    /// </summary>
    public void SignIn() {
        SA_Singleton<GooglePlayConnection>.instance.connect();

    }
    public void SignOut() {
        SA_Singleton<GooglePlayConnection>.instance.disconnect();

    }

    /// <summary>
    /// The account list arrives later in ActionAvailableDeviceAccountsLoaded.
    /// </summary>
    void GetAccs() {
        SA_Singleton<GooglePlayManager>.instance.RetrieveDeviceGoogleAccounts();
    }

    /// <summary>
    /// The token arrives later in ActionOAuthTokenLoaded.
    /// </summary>
    void RetrieveToken() {
        SA_Singleton<GooglePlayManager>.instance.LoadToken();
    }
    #region LeaderBoard API

    void showLeaderBoardsUI() {
        SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
    }

    /// <summary>
    /// The listener is added before the load starts and removes itself in OnLeaderBoardsLoaded, so
    /// each call leaves no listener behind.
    /// </summary>
    void loadLeaderBoards() {
        SA_Singleton<GooglePlayManager>.instance.addEventListener("leaderboards_loaded", new DataEventHandlerFunction(OnLeaderBoardsLoaded));
        SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards();
    }

    /// <summary>
    /// When not connected this only starts a connection, and the board is not opened afterwards, so
    /// the player has to call it again once signed in.
    /// </summary>
    public void showLeaderBoard() {
        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_ID);
        } else {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }

    /// <summary>
    /// Nothing is sent while disconnected. A missing TotalScore key reads as 0, so 0 would be
    /// submitted.
    /// </summary>
    public void submitScore() {
        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) { 
            SA_Singleton<GooglePlayManager>.instance.SubmitScore(LEADERBOARD_ID, PlayerPrefs.GetInt("TotalScore"));
        }
    }

    /// <summary>
    /// Level must equal 1, 4, 5, 8 or 10 exactly at call time. For example, Level 4 unlocks one id
    /// and Level 3 unlocks nothing, and a jump from 3 to 5 never unlocks the Level 4 achievement.
    /// </summary>
    public void UnLockAch() {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            if (PlayerPrefs.GetInt("Level") == 1) //Stage 1
            {
                SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7bs4Z8XEAIQAA");
            }
            if (PlayerPrefs.GetInt("Level") == 4) //Stage  4
            {
                SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7bs4Z8XEAIQAQ");
            }
            if(PlayerPrefs.GetInt("Level") == 5) //Stage  5
            {
                SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7bs4Z8XEAIQAg");
            }
            if (PlayerPrefs.GetInt("Level") == 8) //Stage  8
            {
                SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7bs4Z8XEAIQAw");
            }
            if (PlayerPrefs.GetInt("Level") == 10) //Stage 10
            {
                SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(INCREMENTAL_ACHIEVEMENT_ID);
            }
        }
    }

    /// <summary>
    /// UpdateBoardInfo runs right after the reset request and reads whatever board data the plugin
    /// has cached.
    /// </summary>
    private void ResetBoard() {
        SA_Singleton<GooglePlayManager>.instance.ResetLeaderBoard(LEADERBOARD_ID);
        UpdateBoardInfo();
    }

    #endregion

    #region Achievements API

    /// <summary>
    /// Follows the same pattern as showLeaderBoard: when disconnected it only connects and does not
    /// open the UI.
    /// </summary>
    public void showAchievementsUI() {
        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
            SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
        } else {
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }


    /// <summary>
    /// Works like loadLeaderBoards; the listener is removed again in OnAchievementsLoaded.
    /// </summary>
    void loadAchievements() {
        SA_Singleton<GooglePlayManager>.instance.addEventListener("achievements_loaded", new DataEventHandlerFunction(OnAchievementsLoaded));
        SA_Singleton<GooglePlayManager>.instance.LoadAchievements();
    }

    /// <summary>
    /// Unlocks by achievement name rather than by id.
    /// </summary>
    void reportAchievement() {
        SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_simple_achievement_example");
    }

	/// <summary>
	/// Adds one step to the same achievement that UnLockAch unlocks at Level 10.
	/// </summary>
	void incrementAchievement() {
        SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById(INCREMENTAL_ACHIEVEMENT_ID, 1);
    }

    /// <summary>
    /// Reveals by achievement name rather than by id.
    /// </summary>
    void revealAchievement() {
        SA_Singleton<GooglePlayManager>.instance.RevealAchievement("achievement_hidden_achievement_example");
    }

    void ResetAchievement() {
        SA_Singleton<GooglePlayManager>.instance.ResetAchievement(INCREMENTAL_ACHIEVEMENT_ID);
    }

    void ResetAllAchievements() {
        SA_Singleton<GooglePlayManager>.instance.ResetAllAchievements();
    }

    /// <summary>
    /// Sends one gift-type request carrying pieIcon, the message text and PIE_GIFT_ID; the outcome
    /// comes back through OnGiftResult.
    /// </summary>
    void SendGiftRequest() {
        SA_Singleton<GooglePlayManager>.instance.SendGiftRequest(GPGameRequestType.TYPE_GIFT, 1, pieIcon, "Here is some pie", PIE_GIFT_ID);
    }

    /// <summary>
    /// Opens the same requests dialog that OnPromtGiftDialogClose opens after a YES.
    /// </summary>
    void OpenInbox() {
        SA_Singleton<GooglePlayManager>.instance.ShowRequestsAccepDialog();
    }

    #endregion
    public void clearDefaultAccount()
    {
        SA_Singleton<GooglePlusAPI>.instance.ClearDefaultAccount();
    }

    /// <summary>
    /// Returns true only in STATE_CONNECTED; every other state returns false.
    /// </summary>
    public bool isAlreadyConnected() {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) 
            return true;
        else
            return false;
    }

    /// <summary>
    /// The handler is added for each request and removes itself on the first result it receives.
    /// </summary>
    public void RequestAdvertisingId() {
        GooglePlayUtils.ActionAdvertisingIdLoaded += ActionAdvertisingIdLoaded;
        SA_Singleton<GooglePlayUtils>.instance.GetAdvertisingId();
    }

   

    /// <summary>
    /// Each block is skipped when its singleton has already been torn down, as can happen while the
    /// application quits.
    /// </summary>
    void OnDestroy() {
        if(!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
            SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_connected", new EventHandlerFunction(OnPlayerConnected));
            SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_disconnected", new EventHandlerFunction(OnPlayerDisconnected));
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        }

        if (!SA_Singleton<GooglePlayManager>.IsDestroyed)
        {
            SA_Singleton<GooglePlayManager>.instance.removeEventListener("achievement_updated", new DataEventHandlerFunction(OnAchievementUpdated));
            SA_Singleton<GooglePlayManager>.instance.removeEventListener("score_submited", new DataEventHandlerFunction(OnScoreSubmited));
            SA_Singleton<GooglePlayManager>.instance.removeEventListener("score_request_received", new EventHandlerFunction(OnScoreUpdated));

            GooglePlayManager.ActionSendGiftResultReceived -= OnGiftResult;
            GooglePlayManager.ActionPendingGameRequestsDetected -= OnPendingGiftsDetected;
            GooglePlayManager.ActionGameRequestsAccepted -= OnGameRequestAccepted;
            GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
            GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
            SA_Singleton<GooglePlayManager>.instance.removeEventListener("achievements_loaded", new EventHandlerFunction(OnAchievmnetsLoadedInfoListner));
        }
    }
    void Update()
    {
        
    }
    /// <summary>
    /// Shows the advertising id or a failure notice in a native message box.
    /// </summary>
    void ActionAdvertisingIdLoaded(GP_AdvertisingIdLoadResult res) {
        GooglePlayUtils.ActionAdvertisingIdLoaded -= ActionAdvertisingIdLoaded; //remove all futrue event secribes

        if(res.IsSucceeded) {
            AndroidMessage.Create("Succeeded", "Advertising Id: " + res.id);
        } else {
            AndroidMessage.Create("Failed", "Advertising Id failed to loaed");
        }
    }

    /// <summary>
    /// After achievements load, this looks up the achievement by id; the lookup is null when the
    /// plugin has no entry for it.
    /// </summary>
    private void OnAchievmnetsLoadedInfoListner() {
        GPAchievement Ach = SA_Singleton<GooglePlayManager>.instance.GetAchievement(INCREMENTAL_ACHIEVEMENT_ID);
        if (Ach != null)
        {
        }
    }

    /// <summary>
    /// Removes itself first, so it runs once per loadAchievements call. On success it logs every
    /// field of each cached achievement.
    /// </summary>
    private void OnAchievementsLoaded(CEvent e) {
        SA_Singleton<GooglePlayManager>.instance.removeEventListener("achievements_loaded", new DataEventHandlerFunction(OnAchievementsLoaded));

        GooglePlayResult res = e.data as GooglePlayResult;
        if(res.isSuccess) {
            foreach(string achievementId in SA_Singleton<GooglePlayManager>.instance.achievements.Keys) {
                GPAchievement ach = SA_Singleton<GooglePlayManager>.instance.GetAchievement(achievementId);
                Debug.Log(ach.id);
                Debug.Log(ach.name);
                Debug.Log(ach.description);
                Debug.Log(ach.type);
                Debug.Log(ach.state);
                Debug.Log(ach.currentSteps);
                Debug.Log(ach.totalSteps);
            }
        }
    }

    private void OnAchievementUpdated(CEvent e) {
        GP_GamesResult res = e.data as GP_GamesResult;
    }

    /// <summary>
    /// On success with no cached board for LEADERBOARD_ID it returns early. Otherwise, including on
    /// failure, it falls through to UpdateBoardInfo.
    /// </summary>
    private void OnLeaderBoardsLoaded(CEvent e) {
        SA_Singleton<GooglePlayManager>.instance.removeEventListener("leaderboards_loaded", new DataEventHandlerFunction(OnLeaderBoardsLoaded));

        GooglePlayResult res = e.data as GooglePlayResult;
        if(res.isSuccess) {
            GPLeaderBoard leaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
            if(leaderBoard == null) {
                return;
            }
        }

        UpdateBoardInfo();
    }

    /// <summary>
    /// Reads only the plugin's cached copy of the board and makes no new request.
    /// </summary>
    private void UpdateBoardInfo() {
        GPLeaderBoard leaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
        if (leaderBoard != null)
        {
        }
    }

    private void OnScoreSubmited(CEvent e) {
        GooglePlayResult res = e.data as GooglePlayResult;
    }

    /// <summary>
    /// Each score_request_received event triggers a board refresh.
    /// </summary>
    private void OnScoreUpdated() {
        UpdateBoardInfo();
    }

    private void OnPlayerDisconnected() {
    }

    private void OnPlayerConnected() {
    }

    /// <summary>
    /// Success sends the sign-in notifications. Failure sends the sign-out notifications and then
    /// logs the result code.
    /// </summary>
    void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
        if(result.IsSuccess) {
            Debug.Log("Connected!");
            NotifiesAllAsSignIn();
        } else {
            NotifiesAllAsSignOut();
            Debug.Log("Cnnection failed with code: " + result.code.ToString());

        }
    }
    /// <summary>
    /// Appending string.Empty turns a null currentAccount into an empty string. When not connected,
    /// the result is always empty.
    /// </summary>
    public string getEmailId() {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
            return SA_Singleton<GooglePlayManager>.instance.currentAccount + string.Empty;
        } else {
            return string.Empty;
        }
    }

    /// <summary>
    /// Each target is looked up by type and skipped if absent. The avatar is set only when the
    /// player has an icon. CheckUser runs as a coroutine on this component, so it stops if this
    /// object is disabled or destroyed.
    /// </summary>
    private void NotifiesAllAsSignIn() {
        if(FindObjectOfType<SignInGoogle>()) {
            FindObjectOfType<SignInGoogle>().ChangeTextureTo(1);
        }

        if(FindObjectOfType<GoogleAvatar>() && SA_Singleton<GooglePlayManager>.instance.player.icon != null) {
            FindObjectOfType<GoogleAvatar>().SetAvatar(1, SA_Singleton<GooglePlayManager>.instance.player.icon);
        }

        if (FindObjectOfType<EarningHandler>()) {
            StartCoroutine(FindObjectOfType<EarningHandler>().CheckUser(getEmailId()));            
        }

        if (FindObjectOfType<Menu>()) {
            FindObjectOfType<Menu>().CallBackSignInSucc();
        }
    }

    /// <summary>
    /// Mirrors the sign-in path with index 0 and a null avatar. Here getEmailId usually yields an
    /// empty string, and Menu receives the same CallBackSignInSucc call as on sign-in.
    /// </summary>
    private void NotifiesAllAsSignOut() {
        if (FindObjectOfType<SignInGoogle>()) {
            FindObjectOfType<SignInGoogle>().ChangeTextureTo(0);
        }

        if (FindObjectOfType<GoogleAvatar>()) {
            FindObjectOfType<GoogleAvatar>().SetAvatar(0, null);
        }

        if (FindObjectOfType<EarningHandler>()) {
            StartCoroutine(FindObjectOfType<EarningHandler>().CheckUser(getEmailId()));
        }

        if (FindObjectOfType<Menu>()) {
            FindObjectOfType<Menu>().CallBackSignInSucc();
        }
    }

    private void OnGiftResult(GooglePlayGiftRequestResult result) {
    }

    /// <summary>
    /// Only the fact that requests exist is used; the dialog's answer goes to
    /// OnPromtGiftDialogClose.
    /// </summary>
    private void OnPendingGiftsDetected(List<GPGameRequest> gifts) {
        AndroidDialog dialog = AndroidDialog.Create("Pending Gifts Detected", "You got few gifts from your friends, do you whant to take a look?");
        dialog.OnComplete += OnPromtGiftDialogClose;
    }

    /// <summary>
    /// Only YES opens the requests dialog; any other answer does nothing.
    /// </summary>
    private void OnPromtGiftDialogClose(AndroidDialogResult res) {
        switch(res) {
            case AndroidDialogResult.YES:
                SA_Singleton<GooglePlayManager>.instance.ShowRequestsAccepDialog();
                break;
            default:
                break;
        }
    }

    private void OnGameRequestAccepted(List<GPGameRequest> gifts) {
        foreach(GPGameRequest gift in gifts) {
        }
    }

    /// <summary>
    /// The text is built from the plugin's deviceGoogleAccountList rather than from the accounts
    /// argument, one account per line after a header line.
    /// </summary>
    private void ActionAvailableDeviceAccountsLoaded(List<string> accounts) {
        string accs = "Device contains following google accounts:\n";

        foreach(string acc in SA_Singleton<GooglePlayManager>.instance.deviceGoogleAccountList) {
            accs += acc + "\n";
        }

        AndroidDialog dialog = AndroidDialog.Create("Accounts Loaded", accs, "Sign With Fitst one", "Do Nothing");
        dialog.OnComplete += SighDialogComplete;
    }

    /// <summary>
    /// On YES it connects with the first listed account, the same entry the dialog's button names.
    /// </summary>
    void SighDialogComplete(AndroidDialogResult res) {
        if(res == AndroidDialogResult.YES) {
            SA_Singleton<GooglePlayConnection>.instance.connect(SA_Singleton<GooglePlayManager>.instance.deviceGoogleAccountList[0]);
        }
    }

    void ActionOAuthTokenLoaded (string token) {
    }
}
