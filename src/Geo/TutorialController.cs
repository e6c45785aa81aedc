/*
 * Tracks tutorial steps. Completed steps persist as JSON in PlayerPrefs, while started steps live
 * only in memory with optional data. Start and Complete do nothing for a completed step; otherwise
 * they raise EventStartTutorial or EventCompleteTutorial for listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Geo
{
	public static class TutorialController
	{
		#region Private

		private const string KeyPrefs = "Tutorial";

		[Serializable]
		private class Data
		{
			public List<Tutorial> Completed = new List<Tutorial>();
		}

		private class ConfigTutorial
		{
			public Tutorial Part;
			public object Data;
		}

		private static Data _data = new Data();
		private static List<ConfigTutorial> _active = new List<ConfigTutorial>();

		#endregion

		public static Action<Tutorial> EventStartTutorial = new Action<Tutorial>(a => { });
		public static Action<Tutorial> EventCompleteTutorial = new Action<Tutorial>(a => { });

		/// <summary>
		/// Runs before the class is first used, so completed steps are loaded before any Start or
		/// IsCompleted call.
		/// </summary>
		static TutorialController()
		{
			_data = JsonUtility.FromJson<Data>(PlayerPrefs.GetString(KeyPrefs)) ?? _data;
		}

		public static void Start(Tutorial part, object data = null)
		{
			if (IsCompleted(part))
				return;

			// Starting the same step twice adds a second entry; Complete later removes every entry
			// for that step and saves the whole list.
			_active.Add(new ConfigTutorial() { Part = part, Data = data });
			EventStartTutorial(part);
		}

		public static void Complete(Tutorial part)
		{
			if (IsCompleted(part))
				return;

			_active.RemoveAll(p => p.Part == part);
			_data.Completed.Add(part);
			PlayerPrefs.SetString(KeyPrefs, JsonUtility.ToJson(_data));
			EventCompleteTutorial(part);
		}

		public static void CallForActiveTutorials(Action<Tutorial> action)
		{
			_active.ForEach(p => action(p.Part));
		}

		public static bool IsCompleted(Tutorial part)
		{
			return _data.Completed.Exists(p => p == part);
		}

		public static object GetData(Tutorial part)
		{
			return _active.Find(p => p.Part == part)?.Data;
		}
	}
}
