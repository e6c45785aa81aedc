/*
 * Zone button on the topic screen that Topic puts into one of three states: premium-locked, locked
 * until the previous zone is done, or active. Each setter stores the zone index, shows it counting
 * from 1, and picks the lock and button sprites. OnClick then branches on the stored state to open
 * the shop, play an error sound, or select the zone and load its scene. Active zones can also play
 * a one-time unlock animation and highlight the current zone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class ButtonZone : MonoBehaviour
    {
        private const string TriggerAnimUnlock = "LockFlyOut";
        private const string BoolLight = "Light";

        [SerializeField] private Text _number;
        [SerializeField] private Animator _animator;
        [SerializeField] private ParticleSystem _stars;
        [SerializeField] private Image _light;
        [SerializeField] private Image _imageButton;
        [SerializeField] private Sprite _premiun;
        [SerializeField] private Sprite _normal;
        [SerializeField] private Sprite _current;
        [SerializeField] private Image _lock;
        [SerializeField] private Sprite _premiunLock;
        [SerializeField] private Sprite _levelLock;
        [SerializeField] private AudioClip _soundPlay;
        [SerializeField] private AudioClip _soundError;
        [SerializeField] private AudioClip _soundOpen;

        /// <summary>
        /// With this default, a click before any setter has been called only plays the error sound.
        /// </summary>
        private State _state = State.LevelLock;
        private int _id;

        public void OnClick()
        {
            switch( _state )
            {
                case State.PremiumLock:
                    // Opens the shop with the product tied to the current topic preselected.
                    Scene.LoadShop( GeoController.Topic.ToTypeProduct() );
                    break;
                case State.LevelLock:
                    AudioController.PlaySound( _soundError );
                    break;
                case State.Activate:
                    AudioController.PlaySound( _soundPlay );
                    GeoController.Zone = _id;
                    Scene.Load( NameScene.Zone );
                    break;
            }
        }

        public void PremiumLock( int id )
        {
            _state = State.PremiumLock;
            _id = id;

            _number.text = (_id + 1).ToString();

            _lock.enabled = true;
            _lock.sprite = _premiunLock;
            _lock.SetNativeSize();
            _light.enabled = false;
            _imageButton.sprite = _premiun;
        }

        public void LevelLock( int id )
        {
            _state = State.LevelLock;
            _id = id;

            _number.text = (_id + 1).ToString();

            _lock.enabled = true;
            _lock.sprite = _levelLock;
            _lock.SetNativeSize();
            _light.enabled = false;
            _imageButton.sprite = _normal;
            _imageButton.SetNativeSize();
        }

        public void Activate( int id, bool isCurrent, bool AnimationUnlock = false )
        {
            _state = State.Activate;
            _id = id;

            _number.text = (_id + 1).ToString();

            if( AnimationUnlock )
            {
                // The lock is shown first so the fly-out trigger has something to animate away;
                // particles and the open sound play with it.
                _lock.enabled = true;
                _lock.sprite = _levelLock;
                _lock.SetNativeSize();
            
                _animator.SetTrigger( TriggerAnimUnlock );
                _stars.Play();

                AudioController.PlaySound( _soundOpen );
            }
            else
            {
                _lock.enabled = false;
            }
            
            // Only the current zone gets the light, the Light animator flag and the current
            // sprite; other zones use the normal sprite.
            _light.enabled = isCurrent;
            _animator.SetBool( BoolLight, isCurrent );
            _imageButton.sprite = isCurrent ? _current : _normal;
            _imageButton.SetNativeSize();
        }

        private enum State
        {
            PremiumLock,
            LevelLock,
            Activate,
        }
    }
}
