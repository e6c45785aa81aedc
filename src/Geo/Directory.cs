/*
 * Fills a list with one ElementDirectory row per entry of the current topic, sorted by name. A
 * coroutine started in Start spawns one row per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	public class Directory : MonoBehaviour
	{
		private const string BoolShow = "Show";

		[SerializeField] private ElementDirectory _prefabElement;
		[SerializeField] private RectTransform _parentElements;

		public void Show(bool value)
		{
			GetComponent<Animator>().SetBool(BoolShow, value);
		}

		private void Start()
		{
			StartCoroutine(Load());
		}

		private IEnumerator Load()
		{
			var directory = GeoGenerator.GetDirectory(GeoController.Topic);

			// Case-insensitive, because both names are lowered before comparing.
			directory.Sort((e1, e2) => e1.Name.ToLower().CompareTo(e2.Name.ToLower()));
			int i = 0;
			foreach (var config in directory)
			{
				// Yielding before each row spreads instantiation over frames instead of one long
				// stall.
				yield return null;

				var element = Instantiate(_prefabElement, _parentElements.transform);
				element.Set(config);
				// Even rows (0, 2, ...) turn white and odd rows keep the prefab's color, which
				// gives alternating stripes.
				element.GetComponent<Image>().color = (i % 2 == 1) ? element.GetComponent<Image>().color : Color.white;
				i++;
			}
		}
	}

	public class ConfigElement
	{
		public Sprite Flag;
		public string Name;
		public string Capital;
	}
}
