/*
 * Plays its clip through AudioController whenever the attached toggle changes value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	[RequireComponent(typeof(Toggle))]
	public class PlaySoundOnClickToggle : MonoBehaviour
	{
		[SerializeField] private AudioClip _sound;
		[SerializeField] private float _delayBeforeWork;

		private void Start()
		{
			StartCoroutine(Work());
		}

		private IEnumerator Work()
		{
			// The listener is added only after the delay, so value changes made before then play
			// no sound.
			yield return new WaitForSeconds(_delayBeforeWork);
			GetComponent<Toggle>().onValueChanged.AddListener(OnValueChanged);
		}

		private void OnValueChanged(bool value)
		{
			AudioController.PlaySound(_sound);
		}
	}
}
