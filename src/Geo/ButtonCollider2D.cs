/*
 * Narrows a UI element's clickable area to the shape of its 2D collider. For each UI raycast, a
 * screen point counts only if it maps onto the rect's plane and that world point lies inside the
 * collider.
 */
using UnityEngine;

namespace Geo
{
	[RequireComponent(typeof(RectTransform), typeof(Collider2D))]
	public class ButtonCollider2D : MonoBehaviour, ICanvasRaycastFilter
	{
		private Collider2D _collider;
		private RectTransform _rectTransform;

		private void Awake()
		{
			_collider = GetComponent<Collider2D>();
			_rectTransform = GetComponent<RectTransform>();
		}

		public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
		{
			Vector3 worldPoint = Vector3.zero;
			bool isInside = RectTransformUtility.ScreenPointToWorldPointInRectangle(_rectTransform, screenPos, eventCamera, out worldPoint);

			return isInside && _collider.OverlapPoint(worldPoint);
		}
	}
}
