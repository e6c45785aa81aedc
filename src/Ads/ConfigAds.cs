/*
 * Holds the ad settings that AdsController loads from Resources: per-platform unit IDs, the banner
 * position, the in-house interstitial prefab, the Unity Ads helper, and the timing values behind
 * its delay schedule.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace Ads
{
	[System.Serializable]
	[CreateAssetMenu]
	public class ConfigAds : ScriptableObject
	{
		[SerializeField] string InterestitialAndroidId;
		[SerializeField] string BannerAndroidId;
		[SerializeField] string InterestitialIOSId;
		[SerializeField] string BannerIOSId;

        /// <summary>
        /// iOS players get the iOS ID; every other platform, the editor included, gets the Android
        /// one.
        /// </summary>
        public string InterestitialId {
			get {
				return Application.platform == RuntimePlatform.IPhonePlayer ? InterestitialIOSId : InterestitialAndroidId;
			}
		}
        public string BannerId {
			get {
				return Application.platform == RuntimePlatform.IPhonePlayer ? BannerIOSId : BannerAndroidId;
			}
		}
	    public AdPosition PositionBanner;

	    [SerializeField] public interstitialBannerController interstitialPrefab;
        [SerializeField] public unityAds unityAds;


        [Tooltip("In seconds")]
	    [SerializeField] int delayBetweenInterstitial = 5 * 60;

	    /// <summary>
	    /// A nonzero interval received by MoreGamesController from the server overrides the
	    /// serialized value.
	    /// </summary>
	    public int _delayBetweenInterstitial {
			get {
				if (MoreGames.MoreGamesController.delayBetweenInterstitial != 0)
					return MoreGames.MoreGamesController.delayBetweenInterstitial;
				else
					return delayBetweenInterstitial;
			}
		}


	    /// <summary>
	    /// Both values are in seconds: one hour without ads after the first run, then doubled
	    /// intervals until a day has passed.
	    /// </summary>
	    public int delayAdsFirst = 60 * 60;
	    public int delayOneDay = 24 * 60 * 60;
	    public string firstRunData = "firstStartData";
	}
}
