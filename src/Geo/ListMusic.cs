/*
 * Starts the serialized music list when the object starts; a null list switches music off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	public class ListMusic : MonoBehaviour
	{
		[SerializeField] private ListMusicConfig _data;

		private void Start()
		{
			AudioController.PlayListMusic(_data);
		}
	}
}
