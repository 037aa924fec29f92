// Stand-in for the Android native plugin's dialogs (AndroidDialog, AndroidMessage): they print,
// and a dialog waits for the host's answer (the example's "dialog yes|no").
using System;
using UnityEngine;

public enum AndroidDialogResult
{
	YES,
	NO
}

public class AndroidDialog
{
	/// <summary>The dialog waiting for an answer.</summary>
	public static AndroidDialog Open;

	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidDialog Create(string title, string message)
	{
		return Create(title, message, "Yes", "No");
	}

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Host.Print("Dialog " + title + ": " + message + " [" + yes + " / " + no + "]");
		return Open = new AndroidDialog();
	}

	/// <summary>The host's answer to the open dialog; false when none is open.</summary>
	public static bool Answer(bool yes)
	{
		AndroidDialog dialog = Open;
		Open = null;
		dialog?.OnComplete?.Invoke(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
		return dialog != null;
	}
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Host.Print("Message " + title + ": " + message);
		return new AndroidMessage();
	}
}
