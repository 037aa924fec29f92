// Stand-in for the Android native plugin's Google Play Games services (UnionAssets.FLE events,
// SA_Singleton, GooglePlayConnection, GooglePlayManager, GooglePlusAPI, GooglePlayUtils and their
// results): no Google service is reached. The device (its accounts, the player's icon, pending
// requests, a failing connection) is AndroidDevice's state, set by the host; scores and achievements
// are kept in memory, and the "show" calls print what the service's own screen would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnionAssets.FLE;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction();

	public delegate void DataEventHandlerFunction(CEvent e);

	public class CEvent
	{
		public readonly string name;
		public readonly object data;

		public CEvent(string name, object data)
		{
			this.name = name;
			this.data = data;
		}
	}

	public class EventDispatcher
	{
		private readonly List<(string name, Delegate handler)> listeners = new List<(string, Delegate)>();

		public void addEventListener(string name, Delegate handler) => listeners.Add((name, handler));

		/// <summary>Delegates of the same target and method are equal, so a new one removes the added one.</summary>
		public void removeEventListener(string name, Delegate handler) => listeners.Remove((name, handler));

		internal void dispatch(string name, object data = null)
		{
			foreach ((string _, Delegate handler) in listeners.Where(l => l.name == name).ToList())
			{
				if (handler is EventHandlerFunction plain)
					plain();
				else
					((DataEventHandlerFunction)handler)(new CEvent(name, data));
			}
		}
	}
}

public abstract class SA_Singleton<T> : EventDispatcher where T : SA_Singleton<T>, new()
{
	private static T current;

	public static T instance => current ??= new T();

	public static bool IsDestroyed => current == null;

	internal static void Destroy() => current = null;
}

public class AndroidNativeExampleBase : MonoBehaviour
{
}

/// <summary>The host's side of the device.</summary>
public static class AndroidDevice
{
	public static List<string> Accounts = new List<string>();
	public static Texture2D PlayerIcon;
	public static string AdvertisingId;
	public static bool FailNextConnection;
	public static readonly List<GPGameRequest> PendingRequests = new List<GPGameRequest>();

	/// <summary>A new device with these accounts, nobody signed in.</summary>
	public static void Reset(params string[] accounts)
	{
		Accounts = accounts.ToList();
		PlayerIcon = new Texture2D { name = "playerIcon" };
		AdvertisingId = Guid.NewGuid().ToString();
		FailNextConnection = false;
		PendingRequests.Clear();
		AndroidDialog.Open = null;
		SA_Singleton<GooglePlayConnection>.Destroy();
		SA_Singleton<GooglePlayManager>.Destroy();
		SA_Singleton<GooglePlusAPI>.Destroy();
		SA_Singleton<GooglePlayUtils>.Destroy();
	}
}

public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
	public string code;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	private GPConnectionState connection;

	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public static GPConnectionState state => instance.connection;

	/// <summary>Signs in with the account used last, else the device's first one.</summary>
	public void connect()
	{
		connect(GooglePlusAPI.instance.defaultAccount ?? AndroidDevice.Accounts.FirstOrDefault());
	}

	public void connect(string account)
	{
		string code = !AndroidDevice.Accounts.Contains(account) ? "SIGN_IN_FAILED" : AndroidDevice.FailNextConnection ? "NETWORK_ERROR" : null;
		AndroidDevice.FailNextConnection = false;
		if (code == null)
		{
			connection = GPConnectionState.STATE_CONNECTED;
			GooglePlusAPI.instance.defaultAccount = account;
			GooglePlayManager.instance.currentAccount = account;
			GooglePlayManager.instance.player = new GooglePlayerTemplate { icon = AndroidDevice.PlayerIcon };
			dispatch("player_connected");
		}
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = code == null, code = code ?? "SUCCESS" });
		if (code == null && AndroidDevice.PendingRequests.Count > 0)
			GooglePlayManager.PendingRequestsDetected();
	}

	public void disconnect()
	{
		connection = GPConnectionState.STATE_DISCONNECTED;
		GooglePlayManager.instance.currentAccount = null;
		dispatch("player_disconnected");
	}
}

public class GooglePlayerTemplate
{
	public Texture2D icon;
}

public class GooglePlayResult
{
	public bool isSuccess = true;
}

public class GP_GamesResult : GooglePlayResult
{
	public string id;
}

public class GooglePlayGiftRequestResult : GooglePlayResult
{
}

public class GPGameRequest
{
}

public enum GPGameRequestType
{
	TYPE_GIFT
}

public class GPLeaderBoard
{
	public string id;
	/// <summary>Each account's best score.</summary>
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
}

public class GPAchievement
{
	public string id, name, description = "", type = "STANDARD", state = "HIDDEN";
	public int currentSteps, totalSteps;
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayGiftRequestResult> ActionSendGiftResultReceived;
	public static event Action<List<GPGameRequest>> ActionPendingGameRequestsDetected;
	public static event Action<List<GPGameRequest>> ActionGameRequestsAccepted;
	public static event Action<string> ActionOAuthTokenLoaded;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;

	public readonly Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	private readonly Dictionary<string, GPLeaderBoard> leaderBoards = new Dictionary<string, GPLeaderBoard>();
	public string currentAccount;
	public GooglePlayerTemplate player;
	public List<string> deviceGoogleAccountList = new List<string>();

	internal static void PendingRequestsDetected()
	{
		ActionPendingGameRequestsDetected?.Invoke(AndroidDevice.PendingRequests.ToList());
	}

	public void RetrieveDeviceGoogleAccounts()
	{
		deviceGoogleAccountList = AndroidDevice.Accounts.ToList();
		ActionAvailableDeviceAccountsLoaded?.Invoke(deviceGoogleAccountList);
	}

	public void LoadToken()
	{
		// Each call here gives a new random GUID as 32 hex digits, synchronously. The plugin's
		// LoadToken returns an OAuth token from Google.
		ActionOAuthTokenLoaded?.Invoke(Guid.NewGuid().ToString("N"));
	}

	public GPLeaderBoard GetLeaderBoard(string id) => leaderBoards.GetValueOrDefault(id);

	public void LoadLeaderBoards()
	{
		dispatch("leaderboards_loaded", new GooglePlayResult());
	}

	public void SubmitScore(string leaderBoardId, long score)
	{
		if (!leaderBoards.ContainsKey(leaderBoardId))
			leaderBoards[leaderBoardId] = new GPLeaderBoard { id = leaderBoardId };
		Dictionary<string, long> scores = leaderBoards[leaderBoardId].scores;
		scores[currentAccount + ""] = Math.Max(score, scores.GetValueOrDefault(currentAccount + ""));
		dispatch("score_submited", new GooglePlayResult());
	}

	public void ResetLeaderBoard(string id)
	{
		leaderBoards.Remove(id);
	}

	public void ShowLeaderBoardById(string id)
	{
		Host.Print("Leaderboard " + id + ":" + string.Concat((GetLeaderBoard(id)?.scores ?? new Dictionary<string, long>()).OrderByDescending(s => s.Value).Select(s => " " + s.Key + " " + s.Value)));
	}

	public void ShowLeaderBoardsUI()
	{
		foreach (string id in leaderBoards.Keys)
			ShowLeaderBoardById(id);
	}

	public GPAchievement GetAchievement(string id) => achievements.GetValueOrDefault(id);

	public void ShowAchievementsUI()
	{
		Host.Print("Achievements:" + string.Concat(achievements.Values.Select(a => " " + a.id + " " + a.state + (a.currentSteps > 0 ? " " + a.currentSteps + " steps" : ""))));
	}

	public void LoadAchievements()
	{
		dispatch("achievements_loaded", new GooglePlayResult());
	}

	/// <summary>Achievements are kept by the id or name they are given.</summary>
	private void Change(string id, Action<GPAchievement> change)
	{
		if (!achievements.ContainsKey(id))
			achievements[id] = new GPAchievement { id = id, name = id };
		change(achievements[id]);
		dispatch("achievement_updated", new GP_GamesResult { id = id });
	}

	public void UnlockAchievementById(string id)
	{
		Change(id, a => a.state = "UNLOCKED");
	}

	public void UnlockAchievement(string name)
	{
		UnlockAchievementById(name);
	}

	public void IncrementAchievementById(string id, int steps)
	{
		Change(id, a => a.currentSteps += steps);
	}

	public void RevealAchievement(string name)
	{
		Change(name, a => a.state = a.state == "HIDDEN" ? "REVEALED" : a.state);
	}

	public void ResetAchievement(string id)
	{
		Change(id, a => { a.state = "HIDDEN"; a.currentSteps = 0; });
	}

	public void ResetAllAchievements()
	{
		foreach (string id in achievements.Keys.ToList())
			ResetAchievement(id);
	}

	public void SendGiftRequest(GPGameRequestType type, int amount, Texture2D icon, string message, string payload)
	{
		Host.Print("Gift request: " + amount + " " + payload + " \"" + message + "\"");
		ActionSendGiftResultReceived?.Invoke(new GooglePlayGiftRequestResult());
	}

	/// <summary>Accepts every pending request.</summary>
	public void ShowRequestsAccepDialog()
	{
		List<GPGameRequest> accepted = AndroidDevice.PendingRequests.ToList();
		AndroidDevice.PendingRequests.Clear();
		ActionGameRequestsAccepted?.Invoke(accepted);
	}
}

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI>
{
	internal string defaultAccount;

	public void ClearDefaultAccount()
	{
		defaultAccount = null;
	}
}

public class GP_AdvertisingIdLoadResult
{
	public bool IsSucceeded;
	public string id;
}

public class GooglePlayUtils : SA_Singleton<GooglePlayUtils>
{
	public static event Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded;

	public void GetAdvertisingId()
	{
		// Gives the GUID made by the last AndroidDevice.Reset, and answers inside the call. The
		// plugin asks Google Play services and answers through the event later.
		ActionAdvertisingIdLoaded?.Invoke(new GP_AdvertisingIdLoadResult { IsSucceeded = AndroidDevice.AdvertisingId != null, id = AndroidDevice.AdvertisingId });
	}
}
