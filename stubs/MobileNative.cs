// Stand-in for the native pop-up plug-in (MobileNativeRateUs / MobileNativeMessage): prints the dialogs;
// the host answers the open rate-us dialog with MobileNativeRateUs.Answer.
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeRateUs {

	public static MobileNativeRateUs Current { get; private set; }

	public string title, message, androidAppUrl, appleId;
	public event Action<MNDialogResult> OnComplete;

	static MobileNativeRateUs() {
		Host.Cleared += () => Current = null;
	}

	public MobileNativeRateUs(string title, string message) {
		this.title = title;
		this.message = message;
	}

	public void SetAndroidAppUrl(string url) { androidAppUrl = url; }
	public void SetAppleId(string id) { appleId = id; }

	public void Start() {
		Console.WriteLine("RateUs dialog: " + title + " / " + message);
		Current = this;
	}

	// Answers the open dialog (if any): closes it, then fires its OnComplete.
	public static void Answer(MNDialogResult result) {
		MobileNativeRateUs dialog = Current;
		if (dialog == null) return;
		Current = null;
		Console.WriteLine("RateUs answered: " + result);
		dialog.OnComplete?.Invoke(result);
	}
}

public class MobileNativeMessage {
	public MobileNativeMessage(string title, string message) {
		Console.WriteLine("Message: " + title + " / " + message);
	}
}
