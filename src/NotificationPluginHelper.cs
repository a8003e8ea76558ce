/*
 * Unity component that, when the app is paused, passes a repeating reminder dated one day ahead to
 * RegisterNotification, and calls ClearNotifications on Awake and on resume.
 */
using System;
using UnityEngine;

public class NotificationPluginHelper : MonoBehaviour {
	
	private static int notificationId = 1;
	
	private void Awake() {
		ClearNotifications ();
	}

	public static void RegisterNotification(string title, string message, System.DateTime newDate, bool isRepeatDay) {
		title = "Clash of Star";
		LocalNotification.Schedule (notificationId++, title, message, newDate, isRepeatDay);
	}
	
	private void OnApplicationPause(bool paused) {
		if (paused) {
			RegisterNotification ("Commander!", "It`s time to fight!!!", System.DateTime.Now.AddDays( 1 ), true); 
		}else{ 
			ClearNotifications();
		}
	}
	
	public void ClearNotifications() {
		LocalNotification.ClearAll ();
	}
}
