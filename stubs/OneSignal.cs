// Stand-in for the OneSignal push SDK. The push service is not rebuilt: Init keeps the handler, and nothing calls it.
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void NotificationReceived (string message, Dictionary<string, object> additionalData, bool isActive);

	public static NotificationReceived notificationDelegate;

	public static void Init (string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		notificationDelegate = inNotificationDelegate;
	}
}
