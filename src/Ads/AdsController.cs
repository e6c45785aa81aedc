/*
 * Shows ads from static state: before the first scene loads it reads a ConfigAds asset, starts
 * Unity Ads and preloads a hidden AdMob banner and an interstitial. ShowBanner and
 * TryShowInterstitial are gated by GetDelayTime, which depends on the time since the first
 * recorded run. When AdMob has nothing loaded, they fall back to Unity Ads or to the game's own
 * banner and interstitial from MoreGamesController.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace Ads
{
	public class AdsController
	{
		private static BannerView _bannerView;
		/// <summary>
		/// Set by the banner load events; ShowBanner uses it to choose between the AdMob banner and
		/// the game's own.
		/// </summary>
		private static bool bannerLoaded=false;

		public const string PathResourcesConfigAds = "Ads";
		private static ConfigAds _config;
		/// <summary>
		/// Realtime seconds of the last interstitial attempt; Init seeds it, so the first
		/// interstitial also waits a full delay.
		/// </summary>
		private static float _timeLastShowInterstitial;


		/// <summary>
		/// Runs once before the first scene loads; the config must exist under Resources at Ads,
		/// since every request reads its ids.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void Init()
		{
			_config = Resources.Load<ConfigAds>(PathResourcesConfigAds);
			_config.unityAds.ini();
			requestBanner();
			_timeLastShowInterstitial = Time.realtimeSinceStartup;
			RequestInterstitial();
		}

		#region Interstitial Banners

		private static void requestBanner()
		{
			AdRequest request = new AdRequest.Builder().Build();

			_bannerView?.Destroy();
			_bannerView = new BannerView(_config.BannerId, AdSize.Banner, _config.PositionBanner);
			_bannerView.OnAdFailedToLoad+=_bannerView_OnAdFailedToLoad;

			_bannerView.OnAdLoaded+=BannerViewOnOnAdLoaded;
			_bannerView.LoadAd(request);
			// Hidden at once, so the banner loads in the background and appears only when
			// ShowBanner calls Show.
			_bannerView.Hide();
		}

		private static void BannerViewOnOnAdLoaded(object sender, EventArgs eventArgs)
		{
			bannerLoaded = true;
		}

		private static void _bannerView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			bannerLoaded = false;
		}

		public static void ShowBanner()
		{
			int delay = GetDelayTime();
			// A non-positive delay means the first-run grace period is still on; showing also
			// needs an object tagged banner and no open interstitial.
			if(delay>0){
			GameObject banner = GameObject.FindGameObjectWithTag("banner");
			if(banner!=null && interstitialBannerController.isOpen==false){
				if (bannerLoaded) {
					_bannerView.Show ();
				} else {
					ShowOurBanner ();
					// если не загрузилась то запросим загрузку
					requestBanner ();
				}
			}
			}
		}
		public static void HideBanner()
		{
			_bannerView.Hide();

			hideOurBanner ();
		}

		public static void TryShowInterstitial()
		{
			int delay = GetDelayTime();

			if(delay<=0)return;
			float interval = Time.realtimeSinceStartup - _timeLastShowInterstitial;
			if (interval < delay) return;

			// Stamped before showing, so trying a fallback also restarts the interval.
			_timeLastShowInterstitial = Time.realtimeSinceStartup;

			if (_interstitial.IsLoaded())
			{
				_interstitial.Show();
			}
			else
			{
				// Falls back first to the Unity Ads default ad, then to the game's own
				// interstitial if that call returns false.
				if (!_config.unityAds.ShowDefaultAd())
				{
					showOurInterstitial();
				}
			
			}
			RequestInterstitial();

		}

		#endregion

		#region OurBanerts
		static void hideOurBanner(){
			GameObject banner = GameObject.FindGameObjectWithTag("banner");
			if(banner!=null)banner.GetComponent<bannerController>().show(false);
		}
		static void ShowOurBanner () {
			GameObject banner = GameObject.FindGameObjectWithTag ("banner");

			if (banner != null){
				banner.GetComponent<bannerController> ().ini (MoreGames.MoreGamesController.ourBanner,MoreGames.MoreGamesController.ourBanerUrl);
			}

		}
		static void hideOurInterstitial(){
			GameObject interstitial = GameObject.FindGameObjectWithTag("InterstitialBanner");
			if(interstitial!=null)
            UnityEngine.Object.Destroy(interstitial);

		}
		public static void showOurInterstitial () {
			// Needs both an image and a non-empty url; otherwise reloadDinamic is called instead.
			if(MoreGames.MoreGamesController.ourInterstitial!=null && string.IsNullOrEmpty(MoreGames.MoreGamesController.ourinterstitialUrl)==false){
	           		UnityEngine.Object.Instantiate (_config.interstitialPrefab).ini(MoreGames.MoreGamesController.ourInterstitial,MoreGames.MoreGamesController.ourinterstitialUrl);
			}
			else {
				MoreGames.MoreGamesController.reloadDinamic();
			}
		}
		#endregion


		static int GetDelayTime(){
			int delayBetweenInterstitial = _config._delayBetweenInterstitial;
			if (!PlayerPrefs.HasKey (_config.firstRunData)) {
				// никогда не запускали 
				PlayerPrefs.SetString (_config.firstRunData, DateTime.Now.ToString (System.Globalization.CultureInfo.InvariantCulture));
			}
			DateTime firstRun = Convert.ToDateTime (PlayerPrefs.GetString (_config.firstRunData), System.Globalization.CultureInfo.InvariantCulture);

			TimeSpan sinceFirstRun = DateTime.Now - firstRun;
			// E.g. with delayAdsFirst 300, delayOneDay 86400 and a 60 s interval: 100 s after the
			// first run gives -1 (no ads), an hour gives 120, and two days give 60.
			if (sinceFirstRun < new TimeSpan (_config.delayAdsFirst * TimeSpan.TicksPerSecond))
			{
				return -1;
			}
			else if(sinceFirstRun < new TimeSpan (_config.delayOneDay * TimeSpan.TicksPerSecond)){
				return delayBetweenInterstitial * 2;
			}

			// показывать часто
			return delayBetweenInterstitial;
		}

		static void RequestInterstitial()
		{
            _interstitial = _interstitial ?? new InterstitialAd(_config.InterestitialId);
            AdRequest request = new AdRequest.Builder().Build();
			_interstitial.LoadAd (request);
		}


		static InterstitialAd _interstitial = null;
	}

}
