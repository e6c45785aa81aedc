/*
 * Topic screen that builds the zone buttons from the current topic config and offers a share
 * prompt once per milestone. Init sets each zone's state in order, based on whether the previous
 * zone is completed, and records first-time unlock animations in the saved config. Start then
 * checks two prompts in priority order: the bonus for completing the free zones, then full topic
 * completion. Each prompt is marked as shown and saved, so it appears only once. Ads show only
 * when nothing is purchased.
 */
using UnityEngine;
using Analytics;

namespace Geo
{
	public class Topic : MonoBehaviour
	{
        [SerializeField] private MenuShare _menuShare;
        [SerializeField] private ButtonZone[] _zones;

	    public void OnClickBack()
	    {
	        Scene.Load( NameScene.Main );
	    }

        private void Start()
        {
            var config = GeoController.ConfigCurrentTopic;
            Init( config );

            // The bonus prompt is offered only to players who finished the free zones without
            // owning the topic. It takes precedence, so both prompts never show on the same visit.
            if( !config.IsShowedShareCompletedFree
                && config.IsCompletedFree( GeoController.Mechanics )
                && !GeoController.IsTopicPurchased( GeoController.Topic ) )
            {
                _menuShare.Show( OnCloseMenuShareForBonus,
                                 "TitleShareForBonus".ToLocale(),
                                 "DescriptionShareForBonus".ToLocale(),
                                 "TextShareForBonus".ToLocale() );

                // The flag is marked and saved before the player closes the prompt, so the prompt
                // is not offered again even if they decline.
                config.IsShowedShareCompletedFree = true;
                GeoController.Save();
            }
            else if( !config.IsShowedShareCompleted( GeoController.Mechanics ) && config.IsCompleted( GeoController.Mechanics ) )
            {
                // The States topic uses its own wording; other topics insert their localized topic
                // name into the format.
                var description = GeoController.Topic == TypeTopic.States
                                      ? "DescriptionShareTopicStatesCompleted".ToLocale()
                                      : string.Format( "DescriptionShareTopicCompleted".ToLocale(), GeoController.Topic.ToTerm().ToLocale() );

                var text = GeoController.Topic == TypeTopic.States
                                      ? "TextShareTopicStatesCompleted".ToLocale()
                                      : string.Format( "TextShareTopicCompleted".ToLocale(), GeoController.Topic.ToTerm().ToLocale() );

                _menuShare.Show( OnCloseMenuShareCompleted,
                                 "TitleShareTopicCompleted".ToLocale(),
                                 description,
                                 text );

                config.ShowShareCompleted( GeoController.Mechanics );
                GeoController.Save();
            }

            if( !GeoController.IsAnyPurchased )
            {
                Ads.AdsController.ShowBanner();
                Ads.AdsController.TryShowInterstitial();
            }

            AnalyticsController.LogScreen( NameScene.Topic.ToString() );
        }

        private void Init( ConfigTopic config )
        {
            _zones[0].Activate( 0, config.CurrentZone == 0 );

            for( var i = 1; i < config.Zones.Length; i++ )
            {
                // The premium check comes first, so an unpurchased premium zone stays
                // premium-locked even when the previous zone is done.
                if( config.Zones[i].IsPremium && !GeoController.IsTopicPurchased( GeoController.Topic ) )
                {
                    _zones[i].PremiumLock( i );
                    continue;
                }

                if( !config.Zones[i - 1].IsComleted( GeoController.Mechanics ) )
                {
                    _zones[i].LevelLock( i );
                    continue;
                }

                // The unlock animation is requested only while IsAnimationUnlock is false. The
                // flag is then set and saved, so later visits show the zone already open.
                _zones[i].Activate( i, config.CurrentZone == i, !config.Zones[i].IsAnimationUnlock );

                config.Zones[i].IsAnimationUnlock = true;
                GeoController.Save();
            }
        }

        private void OnDestroy()
        {
            Ads.AdsController.HideBanner();
        }

        private void OnCloseMenuShareForBonus( bool shared )
        {
            var eventParameter = string.Format( "Mechanics: {0} Topic: {1}", GeoController.Mechanics.ToString(), GeoController.Topic.ToString() );
            var eventLabel = string.Format( "Shared : {0}", shared );
            AnalyticsController.LogEvent( "Completed free topic", eventParameter, eventLabel, 0 );

            if( !shared )
            {
                return;
            }

            // Sharing opens zones through MakeFree with CountOpenZonesForShare. Init is rerun so
            // the buttons show the new state without a scene reload.
            GeoController.ConfigCurrentTopic.MakeFree( GeoController.CountOpenZonesForShare );
            GeoController.Save();

            Init(GeoController.ConfigCurrentTopic);
        }

        private void OnCloseMenuShareCompleted( bool shared )
        {
            var eventParameter = string.Format( "Mechanics: {0} Topic: {1}", GeoController.Mechanics.ToString(), GeoController.Topic.ToString() );
            var eventLabel = string.Format( "Shared : {0}", shared );
            AnalyticsController.LogEvent( "Completed topic", eventParameter, eventLabel, 0 );

            Scene.Load( NameScene.Main );
        }
	}
}
