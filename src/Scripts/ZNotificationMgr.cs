using UnityEngine;
using System;

#if UNITY_IOS
using NotificationServices = UnityEngine.iOS.NotificationServices;
using LocalNotification = UnityEngine.iOS.LocalNotification;
using CalendarUnit = UnityEngine.iOS.CalendarUnit;
#endif

public class ZNotificationMgr : ZSingleton<ZNotificationMgr> {

	// For Android Notification Service
	private static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
	private static string mainActivityClassName = "com.unity3d.player.UnityPlayerActivity";

	public enum NotificationExecuteMode {
		Inexact, Exact, ExactAndAllowWhileIdle
	}

	public void AddNotification(string text, int addMinutes)
	{
		ScheduleNotificationForAndroidMessage(
			1,
			(long)addMinutes, 
			"Flippy Bottle Extreme!",
			text, 
			new Color32(0xff, 0x44, 0x44, 0xff),
			true, // sound
			true, // vibrate
			true, // light
			string.Empty, // bigIcon
			ZNotificationMgr.NotificationExecuteMode.Inexact); // Doze Mode compatible
	}

	public void ClearNotifications(){
		using AndroidJavaClass c = new AndroidJavaClass(fullClassName);
		if (c != null)
		{
			c.CallStatic("CancelNotification", ZGameMgr.instance.NOTIFICATION_ID);
		}
	}

	public static void ScheduleNotificationForAndroidMessage(int id, long delay, string title, string message, Color32 bgColor,
		bool sound = true, bool vibrate = true, bool lights = true,
		string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
	{
		using AndroidJavaClass c = new AndroidJavaClass(fullClassName);
		if (c != null)
		{
			c.CallStatic("SetNotification",
				id,
				delay * 60000,
				title,
				message,
				message,
				(sound ? 1 : 0),
				(vibrate ? 1 : 0),
				(lights ? 1 : 0),
				bigIcon,
				"notify_icon_small",
				bgColor.r * 0x10000 + bgColor.g * 0x100 + bgColor.b,
				(int)executeMode,
				mainActivityClassName);
		}
	}

	private void ScheduleNotificationForiOSWithMessage(string text, DateTime fireDate){
#if UNITY_IOS
		var notif = new LocalNotification();
		notif.fireDate = fireDate;
		notif.alertBody = text;
		notif.repeatInterval = CalendarUnit.Day;
		notif.soundName = "Default";
		notif.applicationIconBadgeNumber = 1;

		NotificationServices.ScheduleLocalNotification(notif);
#endif
	}

	public void StartNotification()
	{
	}
}
