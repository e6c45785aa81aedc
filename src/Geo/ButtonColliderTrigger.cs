/*
 * Raises EventClick on each pointer click; the empty default delegate lets it fire with no
 * subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Geo
{
	[RequireComponent(typeof(ButtonCollider2D))]
	public class ButtonColliderTrigger : MonoBehaviour, IPointerClickHandler
	{
		public Action EventClick = new Action(() => { });

		public void OnPointerClick(PointerEventData eventData)
		{
			EventClick();
		}
	}
}
