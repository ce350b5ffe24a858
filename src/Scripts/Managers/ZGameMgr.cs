/*
 * Holds rate-us and notification settings and keeps the last awoken instance in a static field.
 */
using UnityEngine;

public class ZGameMgr : MonoBehaviour
{
	public static ZGameMgr instance;

	public string RATEUS_URL_ANDROID;
	public string RATEUS_URL_IOS;
	public string RATEUS_APPLE_ID;
	public int NOTIFICATION_ID = 1;

	void Awake()
	{
		instance = this;
	}
}
