/*
 * The result panel shown at the end of a round. It enables one star image per earned star, shows
 * the win text for at least one star and the lose text otherwise, plays the matching sound, and
 * offers replay unless all three stars were earned. Its buttons hide the panel and pass the chosen
 * next scene, Zone or Level, to the callback given to Show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class LevelEnding : MonoBehaviour
    {
        [SerializeField]
        private GameObject _buttonReplay;
        [SerializeField]
        private Text _textWin;
        [SerializeField]
        private Text _textLose;
        [SerializeField]
        private Image[] _stars;
        [SerializeField]
        private AudioClip _soundWin;
        [SerializeField]
        private AudioClip _soundLose;
        private Action<NameScene> _onHide;

        public void Show(int countStars, Action<NameScene> OnHide)
        {
            gameObject.SetActive(true);
            _onHide = OnHide;

            for (int i = 0; i < _stars.Length; i++)
            {
                _stars[i].enabled = i < countStars;
            }

            _buttonReplay.SetActive(countStars != 3);

            _textWin.enabled = countStars > 0;
            _textLose.enabled = !_textWin.enabled;

            AudioController.PlaySound(_textWin.enabled ? _soundWin : _soundLose);
        }

        public void OnClickOk()
        {
            gameObject.SetActive(false);
            _onHide(NameScene.Zone);
        }

        public void OnClickReplay()
        {
            gameObject.SetActive(false);
            _onHide(NameScene.Level);
        }
    }
}
