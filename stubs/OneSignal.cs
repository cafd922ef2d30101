// Stand-in for the OneSignal push plugin: Init keeps the handler, and Receive hands it a
// notification as the push service would.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    static NotificationReceived handler;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationHandler)
    {
        handler = notificationHandler;
    }

    public static void Receive(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        if (handler != null) handler(message, additionalData, isActive);
    }
}
