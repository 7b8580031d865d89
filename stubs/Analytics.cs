// Stand-in for the analytics calls: no analytics service, only an "analytics:" line for each call.
using System;

public static class Analytics
{
    public static void LogScreen(string screenName) { Console.WriteLine("analytics: screen " + screenName); }

    public static void LogEvent(string category, string action, long value)
    {
        Console.WriteLine("analytics: event " + category + " / " + action + " / " + value);
    }
}
