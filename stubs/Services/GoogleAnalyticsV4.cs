// Analytics stand-in for the GoogleAnalyticsV4 component: it prints each screen, event and timing it is given.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    private void Awake() { DontDestroyOnLoad(gameObject); }
    public void LogScreen(string title) { Debug.Log("Analytics: screen " + title); }
    public void LogEvent(string category, string action, string label, long value) { Debug.Log($"Analytics: event {category} | {action} | {label} | {value}"); }
    public void LogTiming(string category, long time, string name, string label) { Debug.Log($"Analytics: timing {category} | {time} | {name} | {label}"); }
}
