// Stand-in for the analytics component: it keeps the session, screen and event hits in order and
// prints those not yet sent when they are dispatched.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    /// <summary>Every hit since the start, in order.</summary>
    public readonly List<string> Hits = new List<string>();
    private int _dispatched;

    public void StartSession() => Hits.Add("session start");
    public void LogScreen(string title) => Hits.Add("screen " + title);

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Hits.Add($"event {eventCategory}/{eventAction}/{eventLabel}/{value}");

    public void DispatchHits()
    {
        for (; _dispatched < Hits.Count; _dispatched++) Debug.Log("analytics: " + Hits[_dispatched]);
    }
}
