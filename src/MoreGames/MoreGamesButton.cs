/*
 * Turns the attached button into a link using the image and URL from MoreGamesController. If they
 * are already loaded it applies them at once; otherwise it hides the image and checks each frame
 * until loading finishes. The click listener is added only in Apply, so the button does nothing
 * before that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MoreGames
{
	[RequireComponent(typeof(Button), typeof(Image))]
	public class MoreGamesButton : MonoBehaviour
	{
		private string _url;

		private void Start()
		{
			if (MoreGamesController.IsLoaded)
			{
				Apply(MoreGamesController.Sprite, MoreGamesController.URL);
				return;
			}

			StartCoroutine(Waiting());
		}

		private IEnumerator Waiting()
		{
			GetComponent<Image>().enabled = false;
			while (MoreGamesController.IsLoaded == false)
				yield return null;

			Apply(MoreGamesController.Sprite, MoreGamesController.URL);
		}

		private void Apply(Sprite sprite, string url)
		{
			GetComponent<Image>().enabled = true;
			GetComponent<Image>().sprite = sprite;
			GetComponent<Button>().onClick.AddListener(onClick);
			_url = url;
		}

		private void onClick()
		{
			Application.OpenURL(_url);
		}
	}
}
