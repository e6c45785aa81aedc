/*
 * Cycles through a clip array, holding each clip for a set number of Current calls.
 */
using System;
using UnityEngine;

namespace Geo
{
	[Serializable]
	public class ListMusicConfig
	{
		[SerializeField] private AudioClip[] _audioClips;
		[SerializeField] private int _countRepeatedBeforeNext;

		private int _repeated;
		private int _current;

		public AudioClip Current()
		{
			// With the count at 1, every second call moves on to the next clip.
			_repeated++;
			if (_repeated > _countRepeatedBeforeNext)
			{
				_repeated = 0;
				_current++;
				_current %= _audioClips.Length;
			}
			return _audioClips[_current];
		}

		public AudioClip Next()
		{
			_current++;
			_current %= _audioClips.Length;
			return _audioClips[_current];
		}

		public bool Equals(ListMusicConfig other)
		{
			// Order is ignored: the lists match on length, on repeat count and on every clip being
			// found in the other.
			return other != null && other._audioClips.Length == _audioClips.Length && !Array.Exists(_audioClips, c => !Array.Exists(other._audioClips, c1 => c1 == c)) && _countRepeatedBeforeNext == other._countRepeatedBeforeNext;
		}
	}
}
