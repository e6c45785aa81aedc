/*
 * Plays its serialized clip as a one-shot through AudioController each time the attached button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	[RequireComponent(typeof(Button))]
	public class PlaySoundOnClickButton : MonoBehaviour
	{
		[SerializeField] private AudioClip _sound;

		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		private void OnClick()
		{
			AudioController.PlaySound(_sound);
		}
	}
}
