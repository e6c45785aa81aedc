/*
 * Makes the attached button start the rating flow through Rate.RateController when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	[RequireComponent(typeof(Button))]
	public class ButtonRate : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		private void OnClick()
		{
			Rate.RateController.Rate();
		}
	}
}
