/*
 * Static facade over a GoogleAnalyticsV4 component. After the first scene loads it instantiates
 * the GAv4 prefab from Resources, keeps its component and logs an EnterInGame screen. The Log
 * methods forward straight to that component, so they need Init to have run.
 */
using UnityEngine;

namespace Analytics
{
	public static class AnalyticsController
	{
		public const string PathResourcesPrefab = "GAv4";
		private static GoogleAnalyticsV4 _analytics;

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
		private static void Init()
		{
			var prefab = Resources.Load<GameObject>(PathResourcesPrefab);
			var instance = Object.Instantiate(prefab);
			_analytics = instance.GetComponent<GoogleAnalyticsV4>();
			LogScreen("EnterInGame");
		}

		public static void LogScreen(string title)
		{
			_analytics.LogScreen(title);
		}

		public static void LogEvent(string category, string action, string label = "", long value = 0)
		{
			_analytics.LogEvent(category, action, label, value);
		}

		public static void LogTiming(string category, long time, string name, string label = "")
		{
			_analytics.LogTiming(category, time, name, label);
		}
	}
}
