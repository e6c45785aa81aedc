/*
 * Drives the level-selection screen for one zone. Start walks the current zone's levels to lock or
 * activate each button and add up earned stars, then uses that total to open or keep shut the star
 * locks that guard later groups of levels. If the player just came back from a level, that level's
 * star animation plays and input stays blocked until it ends; unlock animations run in coroutines.
 * Static click events from ButtonLevel and Lock are subscribed in Start and removed in OnDestroy,
 * which also saves the scroll position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Analytics;

namespace Geo
{
    public class Zone : MonoBehaviour
    {
        /// <summary>
        /// Levels per part. Lock i guards levels (i + 1) * 4 through (i + 1) * 4 + 3.
        /// </summary>
        private const int SizePart = 4;
        private const int MaxStars = 3;

        private const string BoolOpen = "Open";

        [SerializeField] private ButtonLevel[] _levels;
        [SerializeField] private GameObject[] _locks;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private MenuShare _menuShare;
        [SerializeField] private GameObject _menuNeedMoreStars;
        [SerializeField] private AudioClip _soundUnlock;

        /// <summary>
        /// False while a star animation plays: OnClickBack ignores clicks and ShowUnlock waits
        /// before opening a lock.
        /// </summary>
        private bool _interactable = true;

        public void OnClickBack()
        {
            if (!_interactable)
            {
                return;
            }
            
            Scene.Load( NameScene.Topic );
        }

        public void OnClickCloseMenuNeedMoreStars()
        {
            _menuNeedMoreStars.SetActive( false );
        }

        private void Start()
        {
            var zone = GeoController.ConfigCurrentZone;
            var fullCountStars = 0;

            for( var i = 0; i < zone.Levels.Length; i++ )
            {
                fullCountStars += zone.Levels[i].GetCountStars( GeoController.Mechanics );

                // A level is locked when the one before it is not completed, and level 0 is never
                // locked here. Stars from locked levels still count toward the total.
                if( i != 0 && !zone.Levels[i - 1].IsComleted( GeoController.Mechanics ) )
                {
                    _levels[i].Lock( i );
                    continue;
                }

                _levels[i].Activate( i );
                // Only the level the player just returned from animates its stars. All buttons
                // stay disabled until EnableInteractable runs as the animation callback.
                if( Scene.Previous != NameScene.Level || GeoController.Level != i )
                {
                    continue;
                }

                SetInteractable( false );
                _levels[i].AnimationStars( EnableInteractable );
            }

            for( var i = 0; i < _locks.Length; i++ )
            {
                // Example: lock 1 needs 2 * 4 * 3 = 24 stars with find-pair mechanics, or
                // CeilToInt(24 * 0.75) = 18 with other mechanics.
                var needStars = (i + 1) * SizePart * MaxStars;
                needStars = GeoController.Mechanics.IsFindPair() ? needStars : Mathf.CeilToInt( needStars * 0.75f );
                _locks[i].GetComponentInChildren<Text>().text = needStars.ToString();

                if( fullCountStars >= needStars )
                {
                    // An unlock already recorded as shown is just hidden; otherwise the open
                    // animation plays once and is recorded.
                    if( zone.IsShowedUnlock( GeoController.Mechanics, i ) )
                    {
                        _locks[i].SetActive( false );
                    }
                    else
                    {
                        StartCoroutine( ShowUnlock( i ) );
                    }

                    continue;
                }

                _locks[i].SetActive( true );
                // A closed lock re-locks the four levels after it, overriding any Activate from
                // the first loop; for lock 0 that is levels 4 to 7. _levels must have (i + 2) *
                // SizePart entries for every closed lock.
                for( var j = (i + 1) * SizePart; j < (i + 2) * SizePart; j++ )
                {
                    _levels[j].Lock( j );
                }
            }

            ButtonLevel.EventClickDisable += OnClickDisabledLevel;
            Lock.EventClick += OnClick;

            // After a level, scroll to the first unfinished level; otherwise restore the position
            // saved in OnDestroy.
            _scrollRect.horizontalNormalizedPosition = Scene.Previous == NameScene.Level
                                                        ? _levels[GeoController.ConfigCurrentZone.GetFirstNotCompletedLevel(GeoController.Mechanics)].NormalPositionX
                                                        : GeoController.ConfigCurrentZone.GetCurrentPosition(GeoController.Mechanics);

            // The share menu appears once per zone and mechanics. The flag is saved right away,
            // and closing the menu loads the topic scene.
            if( !zone.IsShowedShareCompleted( GeoController.Mechanics ) && zone.IsComleted( GeoController.Mechanics ) )
            {
                var description = string.Format( "DescriptionShareZoneCompleted".ToLocale(), GeoController.Zone + 1, GeoController.Topic.ToTerm().ToLocale() );
                var text = string.Format( "TextShareZoneCompleted".ToLocale(), GeoController.Zone + 1, GeoController.Topic.ToTerm().ToLocale() );

                _menuShare.Show( OnCloseMenuShareCompleted,
                                 "TitleShareZoneCompleted".ToLocale(),
                                 description,
                                 text );

                zone.ShowShareCompleted( GeoController.Mechanics );
                GeoController.Save();
            }
            else if( Scene.Previous == NameScene.Level && GeoController.Level == 11 )
            {
                Scene.Load( NameScene.Topic );
            }

            if( !GeoController.IsAnyPurchased )
            {
                Ads.AdsController.ShowBanner();
                Ads.AdsController.TryShowInterstitial();
            }

            AnalyticsController.LogScreen( NameScene.Zone.ToString() );
        }

        private void OnDestroy()
        {
            ButtonLevel.EventClickDisable -= OnClickDisabledLevel;
            Lock.EventClick -= OnClick;

            // Saved here so that a later visit not coming from a level scrolls back to the same
            // spot.
            GeoController.ConfigCurrentZone.SetCurrentPosition( GeoController.Mechanics, _scrollRect.horizontalNormalizedPosition );
        }

        private IEnumerator ShowUnlock( int i )
        {
            if( !_interactable )
            {
                // Waiting one star-animation duration keeps the unlock from starting while level
                // buttons are still disabled.
                yield return new WaitForSeconds( ButtonLevel.DurationShowStars );
            }

            _locks[i].GetComponent<Animator>().SetBool( BoolOpen, true );
            GeoController.ConfigCurrentZone.ShowUnlock( GeoController.Mechanics, i );
            GeoController.Save();
            AudioController.PlaySound( _soundUnlock );

            var eventParameter = string.Format( "Mechanics: {0} Topic: {1}", GeoController.Mechanics.ToString(), GeoController.Topic.ToString() );
            var eventLabel = string.Format( "Zone : {0}", GeoController.Zone.ToString() );
            // The logged value is the 1-based part number.
            AnalyticsController.LogEvent( "Open part zone", eventParameter, eventLabel, i + 1 );
        }

        private void OnCloseMenuShareCompleted( bool shared )
        {
            var eventParameter = string.Format( "Mechanics: {0} Topic: {1}", GeoController.Mechanics.ToString(), GeoController.Topic.ToString() );
            var eventLabel = string.Format( "Shared : {0}", shared );
            AnalyticsController.LogEvent( "Completed zone", eventParameter, eventLabel, GeoController.Zone + 1 );

            Scene.Load( NameScene.Topic );
        }

        private void OnClickDisabledLevel( int id )
        {
            // Example: id 9 gives part 2, which checks _locks[1]. If that lock is still shown,
            // more stars are needed; otherwise an earlier level is unfinished. Part 0 has no lock,
            // so it always gets the second message.
            var zoneId = id / SizePart;
            var term = (zoneId > 0) && _locks[zoneId - 1].activeSelf ? "TextNeedMoreStars" : "TextCompletePreviousLevelsFirst";
            _menuNeedMoreStars.GetComponentInChildren<I2.Loc.Localize>().Term = term;
            _menuNeedMoreStars.SetActive( true );
        }

        private void OnClick()
        {
            // Clicking a lock always means the star total is too low.
            _menuNeedMoreStars.GetComponentInChildren<I2.Loc.Localize>().Term = "TextNeedMoreStars";
            _menuNeedMoreStars.SetActive( true );
        }

        private void EnableInteractable()
        {
            SetInteractable( true );
        }

        private void SetInteractable( bool value )
        {
            _interactable = value;

            System.Array.ForEach( _levels, l => l.Interactable = value );
        }
    }
}
