// Stand-in for TalkingDataGA (TalkingData Game Analytics SDK): sessions are accepted, events kept in Events and sent nowhere; the device id is kept for the run.
using System;
using System.Collections.Generic;

public static class TalkingDataGA
{
    private static readonly string s_DeviceId = Guid.NewGuid().ToString("N");

    public static void OnStart(string appId, string channelId) { }

    public static void OnEnd() { }

    public static void OnKill() { }

    public static void SetVerboseLogDisabled() { }

    public static string GetDeviceId() { return s_DeviceId; }

    public static readonly List<string> Events = new List<string>();

    public static void OnEvent(string actionId, Dictionary<string, object> parameters) { Events.Add(actionId); }
}
