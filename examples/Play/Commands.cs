// The host's commands (DESIGN.md, "The host"): input, contacts and menu buttons, then one status line.
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class PlayScene
{
	public const string Usage = "usage: tap | wait S | pass | hit | floor | coin | modes | mode N | login | leaderboard | achievements | rate | rateurl | answer rated|remind|declined";

	/// <summary>
	/// Splits the line on spaces and tabs, takes the first word as the command and the second, if
	/// any, as its argument, and ignores any further words. A bad command or argument returns Usage
	/// alone and changes nothing. Otherwise the reply is an optional note followed by the status
	/// after the command ran.
	/// </summary>
	public string Execute(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return Status();
		string arg = a.Length > 1 ? a[1] : null;
		string before = "";
		switch (a[0])
		{
			case "tap": Tap(); break;
			case "wait":
				float s;
				// The argument is parsed with the invariant culture, so 0.5 reads the same on
				// every locale. Host.Run rounds to whole frames: wait 0.5 runs 30 frames, and wait
				// 0.005 runs none.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0)
					return Usage;
				Host.Run(s);
				break;
			case "pass": if (!Pass()) before = "no pole to pass\n"; break;
			case "hit":
				PoleObject p = NextPole();
				// This returns before Contact, so no frame runs when every pole is inactive or
				// already scored.
				if (p == null)
					return "no pole to hit\n" + Status();
				Contact(p.m_topPipeObject);
				break;
			case "floor": Contact(Floor); break;
			case "coin": Coin(); break;
			case "modes": before = OpenModes(); break;
			case "mode":
				int n;
				// The range check keeps an out-of-range index from reaching PickMode.
				if (!int.TryParse(arg, out n) || n < 0 || n >= Modes.Count)
					return Usage;
				PickMode(n);
				break;
			case "login": ZSingleton<ZPlatformCenterMgr>.Instance.Login(); break;
			case "leaderboard": ZSingleton<ZPlatformCenterMgr>.Instance.ShowLeaderboardUI(); break;
			case "achievements": ZSingleton<ZPlatformCenterMgr>.Instance.OpenAchievements(); break;
			case "rate": ZSingleton<ZRateUsMgr>.Instance.ShowRateUs(); break;
			case "rateurl": ZSingleton<ZRateUsMgr>.Instance.RateUs(); break;
			case "answer":
				MNDialogResult result;
				// Case is ignored. IsDefined rejects numeric text that Enum.TryParse accepts but
				// that names no defined value.
				if (!System.Enum.TryParse(arg, true, out result) || !System.Enum.IsDefined(typeof(MNDialogResult), result))
					return Usage;
				MobileNativeRateUs.Answer(result);
				break;
			default: return Usage;
		}
		return before + Status();
	}

	/// <summary>
	/// Host copies a pending press or release into Input only at the start of Frame, so each needs
	/// its own frame. The first frame reports only button down, and the second only button up.
	/// </summary>
	public void Tap()
	{
		Host.Press();
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	/// <summary>The nearest active pole (by x) that the bird has not scored.</summary>
	public PoleObject NextPole()
	{
		PoleObject best = null;
		foreach (PoleObject p in Poles)
			if (p.gameObject.activeInHierarchy && !p.isHit && (best == null || p.transform.position.x < best.transform.position.x))
				best = p;
		return best;
	}

	/// <summary>The bird flies through the next pole: its activation trigger, a frame, then its score trigger.</summary>
	public bool Pass()
	{
		PoleObject p = NextPole();
		if (p == null)
			return false;
		Vector3 at = p.transform.position;
		Bird.transform.position = new Vector3(at.x, at.y, Bird.transform.position.z);
		GameObject checker = p.m_objectActivationChecker;
		// Both sides of the activation trigger get the message, and a frame runs before the score
		// collider is touched, so that trigger's effects come a frame ahead of the score.
		checker.SendMessage("OnTriggerEnter2D", Bird.GetComponent<BoxCollider2D>());
		Bird.SendMessage("OnTriggerEnter2D", checker.GetComponent<BoxCollider2D>());
		Host.Frame();
		Bird.SendMessage("OnTriggerEnter2D", (BoxCollider2D)Get(p, "m_ColliderComponent"));
		Host.Frame();
		return true;
	}

	public void Contact(GameObject other)
	{
		Bird.SendMessage("OnCollisionEnter2D", new Collision2D(other));
		Host.Frame();
	}

	/// <summary>A coin appears by the bird and the bird touches it; it flies to the coin bar.</summary>
	public void Coin()
	{
		// Spawn2D reuses an inactive pooled coin or makes a new one, 10 units right of the bird.
		// Run(0.5f) then plays 30 frames for the coin's flight.
		GameObject coin = ZSingleton<ZObjectMgr>.Instance.Spawn2D(CoinPrefab.name, Bird.transform.position + new Vector3(10, 0, 0));
		Bird.SendMessage("OnTriggerEnter2D", coin.GetComponent<BoxCollider2D>());
		Host.Run(0.5f);
	}

	public string OpenModes()
	{
		// Switching the screen off first makes SetActive(true) a real change, so its enable
		// handlers run again even if it was already open.
		ModeSelect.SetActive(false);
		ModeSelect.SetActive(true);
		Host.Frame();
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < Entries.Count; i++)
		{
			bool lit = Entries[i].m_objectImage.GetComponent<Image>().color == ModeSelectScreen.m_selcetedColor;
			sb.Append("  mode ").Append(i).Append(": ").Append(Entries[i].m_textBestScore.text).Append(lit ? " (current)" : "").Append('\n');
		}
		return sb.ToString();
	}

	/// <summary>The mode entry's button: change the mode, close the screen.</summary>
	public void PickMode(int mode)
	{
		GameScene.instance.ChangeMode(mode);
		ModeSelect.SetActive(false);
		Host.Frame();
	}

	/// <summary>Mode, state, score, best, coins and the texts on screen.</summary>
	public string Status()
	{
		GameScene g = GameScene.instance;
		StringBuilder sb = new StringBuilder();
		sb.Append("mode ").Append(g.GetCurrentMode()).Append(' ').Append(g.m_eState)
			.Append(" score ").Append(g.GetScore()).Append(" best ").Append(g.GetBestScore()).Append(" coins ").Append(g.GetCurrentCoins());
		Shown(sb, "score", g.m_textScore);
		Shown(sb, "message", g.m_textMessage);
		Shown(sb, "best", g.m_textBest);
		GameObject death = (GameObject)Get(CurrentMode, "m_objectMessage");
		// The death text counts as shown only while it is active and has not been moved to an x at
		// or below -9000.
		if (death.activeInHierarchy && death.transform.localPosition.x > -9000)
			sb.Append(" | death \"").Append(death.GetComponent<TextMesh>().text).Append('"');
		return sb.ToString();
	}

	static void Shown(StringBuilder sb, string label, Text t)
	{
		// Skips a missing, inactive, disabled or empty text, so the status lists only visible
		// texts.
		if (t != null && t.gameObject.activeInHierarchy && t.enabled && !string.IsNullOrEmpty(t.text))
			sb.Append(" | ").Append(label).Append(" \"").Append(t.text).Append('"');
	}
}
