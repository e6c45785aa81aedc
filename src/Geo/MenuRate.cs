/*
 * A rate prompt: Show activates it with a sound and stores a callback. Each of the three buttons
 * forwards the choice to Rate.RateController, hides the prompt, logs the choice with a running
 * count and runs the callback.
 */
using System;
using Analytics;
using UnityEngine;

namespace Geo
{
	public class MenuRate : MonoBehaviour
	{
		private const string KeyRateCountShow = "RateCountShow";

		[SerializeField] private AudioClip _soundShow;

		private Action _onHide;

		public void Show()
		{
			Show(() => { });
		}

		public void Show(Action OnHide)
		{
			_onHide = OnHide;
			gameObject.SetActive(true);
			AudioController.PlaySound(_soundShow);
		}

		public void OnClickRate()
		{
			Rate.RateController.Rate();
			gameObject.SetActive(false);
			// The count starts at 1 and is logged before being incremented, so the first choice
			// ever logs Count: 1 and the next Count: 2.
			var value = PlayerPrefs.GetInt(KeyRateCountShow, 1);
			AnalyticsController.LogEvent("Show rate", "Select rate", $"Count: {value}");
			PlayerPrefs.SetInt(KeyRateCountShow, value + 1);
			_onHide();
		}

		public void OnClickLater()
		{
			Rate.RateController.Later();
			gameObject.SetActive(false);
			var value = PlayerPrefs.GetInt(KeyRateCountShow, 1);
			AnalyticsController.LogEvent("Show rate", "Select later", $"Count: {value}");
			PlayerPrefs.SetInt(KeyRateCountShow, value + 1);
			_onHide();
		}

		public void OnClickNever()
		{
			Rate.RateController.Never();
			gameObject.SetActive(false);
			var value = PlayerPrefs.GetInt(KeyRateCountShow, 1);
			AnalyticsController.LogEvent("Show rate", "Select never", $"Count: {value}");
			PlayerPrefs.SetInt(KeyRateCountShow, value + 1);
			_onHide();
		}
	}
}
