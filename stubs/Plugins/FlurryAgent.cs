// Stand-in for the Flurry analytics SDK's Unity wrapper: each call prints one line.
using System;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public void onStartSession(string apiKey) { Console.WriteLine("Flurry session start " + apiKey); }
    public void onEndSession() { Console.WriteLine("Flurry session end"); }
    public void logEvent(string eventName, string paramName, string value) { Console.WriteLine("Flurry event " + eventName + " " + paramName + "=" + value); }
}
