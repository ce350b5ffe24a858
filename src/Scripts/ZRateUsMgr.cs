using UnityEngine;

public class ZRateUsMgr : ZSingleton<ZRateUsMgr> {

	public int isRateUs;
    private int m_currentTries;

	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey("rateus")){
			PlayerPrefs.SetInt("rateus",0);
		}
		isRateUs  = PlayerPrefs.GetInt("rateus");
	}

	public void RateUs(){
		#if UNITY_ANDROID
			Application.OpenURL(ZGameMgr.instance.RATEUS_URL_ANDROID);
		#elif UNITY_IPHONE
			Application.OpenURL(ZGameMgr.instance.RATEUS_URL_IOS);
		#endif
	}


	public void ShowRateUs(){
        MobileNativeRateUs rate = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
        rate.SetAndroidAppUrl(ZGameMgr.instance.RATEUS_URL_ANDROID);
        rate.SetAppleId(ZGameMgr.instance.RATEUS_APPLE_ID);
        rate.Start();
        rate.OnComplete += OnRatePopUpClose;
	}

	void OnRatePopUpClose(MNDialogResult result) {
		//parsing result

		switch(result) {
		case MNDialogResult.RATED:
			new MobileNativeMessage("Message", result.ToString() + " Thank you for rating us!");
			isRateUs = 99;
			PlayerPrefs.SetInt("rateus",isRateUs);
			break;
		case MNDialogResult.REMIND:
			break;
		case MNDialogResult.DECLINED:
			break;
		}
	}
}
