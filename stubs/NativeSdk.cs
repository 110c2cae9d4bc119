// Stand-in for the phone's native SDKs that AsMgr calls: ads, analytics and WeChat sign-in. An ad
// completes at once and prints its name; an event prints; sign-in answers a local test user.
using System;

public static class NativeSdk
{
    public static void ShowAd(string name, Action done)
    {
        Console.WriteLine("[ad] " + name);
        if (done != null)
            done();
    }

    public static void Event(string eventId, string value)
    {
        Console.WriteLine("[event] " + eventId + " " + value);
    }

    public static void WxLogin(Action<string, string, string> signedIn)
    {
        signedIn("test-openid", "Test Player", NetMgr.ServerUrl + "head.png");
    }
}
