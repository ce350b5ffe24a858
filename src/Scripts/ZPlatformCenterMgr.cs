/*
 * Wraps the active social platform, backed by Google Play Games, for sign-in, leaderboards and
 * achievements. Login activates the platform and records whether authentication succeeded; the
 * achievement methods return early unless that flag is set, while score posting and the UI methods
 * do not check it.
 */
using UnityEngine;
using GooglePlayGames;

public class ZPlatformCenterMgr : ZSingleton<ZPlatformCenterMgr> {

	private bool m_isGooglePlayLoggedIn;

	public void Login(){
		PlayGamesPlatform.Activate();
		if(!m_isGooglePlayLoggedIn){
			// Authentication completes asynchronously, so achievement posts made before the
			// callback runs are skipped.
			Social.localUser.Authenticate((bool _isSuccess) => {
				m_isGooglePlayLoggedIn = _isSuccess;
			});
		}
	}

	public void ShowLeaderboardUI(string id = ""){
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(id);
	}

	public void PostScore(int score, string leaderboardName){
		long scoreValue = score;
		Social.ReportScore(scoreValue, leaderboardName, null); // send score to certain leaderboard
	}

	public void OpenAchievements(){
		Social.ShowAchievementsUI();
	}

	public void PostUnlockAchievement(string _GetAchievementID){
		if(!m_isGooglePlayLoggedIn){
			return;
		}
		Social.ReportProgress(_GetAchievementID,100,(bool success) => {});
	}
	
	public void PostAchievementWithCondition(bool _CheckCondition, string _GetAchievementID){
		if(!m_isGooglePlayLoggedIn){
			return;
		}
		if(_CheckCondition){
		Social.ReportProgress(_GetAchievementID,100,(bool _isSuccess) => {});
		}
	}
	
	public void PostAchievemenIncremented(string _GetAchievementID, int _CurrentAmount, int _MaxAmount){
		if(!m_isGooglePlayLoggedIn){
			return;
		}
		// Converts progress to a percentage, e.g. 3 of 4 gives 75; values past the maximum are
		// capped at 100.
		Social.ReportProgress(_GetAchievementID,Mathf.Clamp((float)_CurrentAmount / (float)_MaxAmount * 100f , 0f , 100f),(bool _isSuccess) => {});
	}
}
