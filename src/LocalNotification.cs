/*
 * On start, keeps the screen awake and, if enabled with non-empty text, schedules one repeating
 * Android notification through a static Java method. In debug mode it uses a fixed 120-second test
 * interval; otherwise it uses HoursDelay hours.
 */
using UnityEngine;

public class LocalNotification : MonoBehaviour {

	private static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
	private static string mainActivityClassName = "com.unity3d.player.UnityPlayerActivity";

	public string NotificationText;
	public bool EnableLocalNotification = false;
	public bool isDebugOn = false;
	public int HoursDelay;

	void Start (){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Debug.Log ("Consoli SDK Version 2.0.3 R1");

		if (EnableLocalNotification) {
			if(NotificationText.Length>0){
				if (isDebugOn) {
					SendRepeatingNotification(1, 120, 120, "app_icon", Application.productName, "TEST NOTIFICATION. DEBUG MODE IS ON.", new Color32(0xff, 0x44, 0x44, 0xFF));
					Debug.Log ("Test Notification Call Sent.");
				}
				else {
					// Hours become seconds here, so 24 hours gives 86400 seconds for both the
					// first delay and the repeat interval.
					SendRepeatingNotification(1, HoursDelay * 60 * 60, HoursDelay * 60 * 60, "app_icon", Application.productName, NotificationText, new Color32(0xff, 0x44, 0x44, 0xFF));
				}
            }
		}
	}

	public void ShowRateUsButton() {
	}

	public void SendRepeatingNotification(int id, long delay, long timeout, string iconName, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "") {
		using (AndroidJavaClass notificationManager = new AndroidJavaClass(fullClassName)) {
			if (notificationManager != null) {
				// Seconds become milliseconds, each flag is passed as 1 or 0, and message and
				// iconName are each passed twice. The colour is packed as 0xRRGGBB with alpha
				// dropped, so (0xff, 0x44, 0x44) gives 0xFF4444.
				notificationManager.CallStatic("SetRepeatingNotification", id, delay * 1000L, title, message, message, timeout * 1000L, (sound == true) ? 1 : 0, (vibrate == true) ? 1 : 0, (lights == true) ? 1 : 0, iconName, iconName, (bgColor.r * 65536 + bgColor.g * 256 + bgColor.b), mainActivityClassName);
			}
		}
	}

}
