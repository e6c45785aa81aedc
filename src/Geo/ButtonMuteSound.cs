/*
 * Mute toggle that flips AudioListener.pause, which pauses all game audio, and swaps the button
 * sprite to match. Start picks the initial sprite from the current pause state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    [RequireComponent( typeof( Button ) )]
    public class ButtonMuteSound : MonoBehaviour
    {
        [SerializeField] private Sprite _spriteOn;
        [SerializeField] private Sprite _spriteOff;

        private void Start()
        {
            GetComponent<Image>().sprite = AudioListener.pause ? _spriteOff : _spriteOn;
            GetComponent<Image>().SetNativeSize();

            GetComponent<Button>().onClick.AddListener( OnClick );
        }

        private void OnClick()
        {
            AudioListener.pause = !AudioListener.pause;

            GetComponent<Image>().sprite = AudioListener.pause ? _spriteOff : _spriteOn;
            GetComponent<Image>().SetNativeSize();
        }
    }
}
