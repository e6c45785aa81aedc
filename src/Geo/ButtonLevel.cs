/*
 * Level button on the zone map that shows either a locked face or an enabled face with the level
 * number, earned stars and a badge sprite. Zone calls Lock or Activate with the level index, and
 * Activate reads the star count for the current zone and mechanic. Clicking an enabled button
 * stores the index in GeoController.Level and loads the level scene, while a locked one raises the
 * static EventClickDisable. AnimationStars plays the stars listed in GeoController.AddStars and
 * calls back after DurationShowStars.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class ButtonLevel : MonoBehaviour
    {
        public const float DurationShowStars = 1.5f;
        private const string BoolShow = "Show";

        [SerializeField] private GameObject _disabled;
        [SerializeField] private Text _labelDisabled;
        [SerializeField] private GameObject _enabled;
        [SerializeField] private Text _label;
        [SerializeField] private Image _top;
        [SerializeField] private Sprite _topNormal;
        [SerializeField] private Sprite _topCompleted;
        [SerializeField] private Sprite _topFullCompleted;
        [SerializeField] private GameObject[] _stars;
        [SerializeField] private ButtonColliderTrigger _button;
        [SerializeField][Range( 0, 1f )] private float _normalPositionX;
        [SerializeField] private AudioClip _soundStars;

        public bool Interactable = true;

        /// <summary>
        /// Starts as an empty lambda, so invoking it with no subscribers does nothing instead of
        /// throwing.
        /// </summary>
        public static Action<int> EventClickDisable = id => { };

        private int _id;
        private Action _onFinish;

        public bool IsLock { get { return _disabled.activeSelf; } }
        public float NormalPositionX { get { return _normalPositionX; } }

        public void OnClickDisable()
        {
            EventClickDisable( _id );
        }

        public void OnClickEnable()
        {
            // Zone clears Interactable while a star animation plays, so clicks during it are
            // ignored.
            if( !Interactable )
            {
                return;
            }
            
            GeoController.Level = _id;
            Scene.Load( NameScene.Level );
        }

        public void Lock( int id )
        {
            _disabled.SetActive( true );
            _enabled.SetActive( false );
            SetId( id );
        }

        public void Activate( int id )
        {
            _disabled.SetActive( false );
            _enabled.SetActive( true );
            SetId( id );

            var countStars = GeoController.ConfigCurrentZone.Levels[_id].GetCountStars( GeoController.Mechanics );
            for( var i = 0; i < _stars.Length; i++ )
            {
                _stars[i].SetActive( i < countStars );
            }

            // Zero stars keeps the normal badge, one or two stars use the completed badge, and
            // exactly three use the full one.
            _top.sprite = countStars > 0 ? countStars == 3 ? _topFullCompleted : _topCompleted : _topNormal;
            _top.SetNativeSize();
        }

        public void AnimationStars( Action onFinish )
        {
            // With no new stars the callback runs at once, and no sound or coroutine is started.
            if( GeoController.AddStars.Count == 0 )
            {
                onFinish();
                return;
            }

            for( var i = 0; i < _stars.Length; i++ )
            {
                // AddStars holds star indices, so star i animates only if i is in the list.
                if( !GeoController.AddStars.Exists( s => s == i ) )
                {
                    continue;
                }

                _stars[i].GetComponent<Animator>().SetBool( BoolShow, true );
            }

            if( GeoController.AddStars.Count > 0 )
            {
                AudioController.PlaySound( _soundStars );
            }

            // Cleared so the same stars are not animated again on a later visit.
            GeoController.AddStars.Clear();
            _onFinish = onFinish ?? (() => { });
            StartCoroutine( ShowAnim() );
        }

        private void Start()
        {
            _button.EventClick += OnClickEnable;
        }

        private void OnDestroy()
        {
            _button.EventClick -= OnClickEnable;
        }

        private void SetId( int id )
        {
            _id = id;
            
            _label.text = (_id + 1).ToString();
            _labelDisabled.text = (_id + 1).ToString();
        }

        private IEnumerator ShowAnim()
        {
            yield return new WaitForSeconds( DurationShowStars );
            _onFinish();
        }
    }
}
