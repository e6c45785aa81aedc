/*
 * Sets its localization term at Start to the current GeoController topic.
 */
using UnityEngine;

namespace Geo
{
	[RequireComponent(typeof(I2.Loc.Localize))]
	public class LabelTopic : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<I2.Loc.Localize>().Term = GeoController.Topic.ToTerm();
		}
	}
}
