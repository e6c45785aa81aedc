/*
 * Keeps one persistent audio source for looping list music and one-shot sounds; scenes hand it a
 * ListMusicConfig, and Update moves on to the next clip whenever the current one stops playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Geo
{
	public class AudioController : MonoBehaviour
	{
		private static AudioSource _audioSource;
		/// <summary>
		/// Lists seen before are kept, so an equal list reuses its stored clip position and repeat
		/// counters.
		/// </summary>
		private static List<ListMusicConfig> _lists = new List<ListMusicConfig>();

		private static ListMusicConfig _current;

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
		private static void Init()
		{
			GameObject audioController = new GameObject("AudioController");
			DontDestroyOnLoad(audioController);
			_audioSource = audioController.AddComponent<AudioSource>();
			_audioSource.playOnAwake = false;
			audioController.AddComponent<AudioController>();
		}

		public static void PlayListMusic(ListMusicConfig data)
		{
			// An equal list is already playing, so the music carries on without restarting.
			if (data != null && data.Equals(_current)) return;
			if (data == null)
			{
				_current = null;
				_audioSource.clip = null;
				return;
			}
			ListMusicConfig config = _lists.Find(l => l.Equals(data));
			if (config == null)
			{
				_lists.Add(data);
				_current = data;
			}
			else
			{
				_current = config;
			}
			_audioSource.clip = _current.Current();
			_audioSource.Play();
		}

		public static void PlaySound(AudioClip audioClip)
		{
			_audioSource.PlayOneShot(audioClip);
		}

		/// <summary>
		/// Runs on the instance that Init attaches; a null current list means music is off.
		/// </summary>
		private void Update()
		{
			if (_current == null || _audioSource.isPlaying) return;
			_audioSource.clip = _current.Next();
			_audioSource.Play();
		}
	}
}
