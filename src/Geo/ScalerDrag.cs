/*
 * Scales the EventSystem drag threshold with screen height: at the default 0.014, a
 * 1920-pixel-high screen gets 26 pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Geo
{
	[RequireComponent(typeof(EventSystem))]
	public class ScalerDrag : MonoBehaviour
	{
		[SerializeField] private float _presentHeightDragThreshold = 0.014f;

		private void Start()
		{
			GetComponent<EventSystem>().pixelDragThreshold = Mathf.FloorToInt(Screen.height * _presentHeightDragThreshold);
		}
	}
}
