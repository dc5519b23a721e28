/*
 * Keeps one push-notification component and connects it to Pushwoosh. The first instance to wake
 * becomes the shared instance and runs Init, and any later one destroys its GameObject. Init sets
 * the app credentials, attaches the three callbacks before calling RegisterForPushNotifications,
 * and resets the badge number to 0.
 */
using UnityEngine;
using LitJson;

public class PushNotificator : MonoBehaviour
{

	static PushNotificator instance;
	public PushNotificator ()
	{

	}

	public static PushNotificator GetInstance ()
	{
		// Returns null until some instance's Awake has run.
		return instance;
	}

	void Awake ()
	{
		if (instance != null) {
			// 2回目以降のインスタンスはデストロイ
			Destroy ( this.gameObject );
			return;
		} else {
			instance = this;
			Init();
		}
	}

	void Init()
	{
		Pushwoosh.ApplicationCode = "YOUR_PUSHWOOSH_APP_CODE";
		Pushwoosh.GcmProjectNumber = "YOUR_GCM_PROJECT_NUMBER";

		// The handlers are attached before the registration request, so they are in place when its
		// success or failure callback arrives.
		Pushwoosh.Instance.OnRegisteredForPushNotifications += OnRegisteredForPushNotifications;
		Pushwoosh.Instance.OnFailedToRegisteredForPushNotifications += OnFailedToRegisteredForPushNotifications;
		Pushwoosh.Instance.OnPushNotificationsReceived += OnPushNotificationsReceived;

		Pushwoosh.Instance.RegisterForPushNotifications();
		Pushwoosh.Instance.SetBadgeNumber(0);
	}


	void OnRegisteredForPushNotifications (string token)
	{

	}

	void OnFailedToRegisteredForPushNotifications (string error)
	{

	}

	void OnPushNotificationsReceived (string payload)
	{

	}



}
