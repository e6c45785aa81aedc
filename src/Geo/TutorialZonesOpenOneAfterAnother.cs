/*
 * Holds a hint body that starts hidden; closing it hides the body and marks its tutorial complete.
 */
using UnityEngine;

namespace Geo
{
	public class TutorialZonesOpenOneAfterAnother : MonoBehaviour
	{
		[SerializeField] private GameObject _body;

		public void OnClickClose()
		{
			_body.SetActive(false);
			TutorialController.Complete(Tutorial.ZonesOpenOneAfterAnother);
		}

		private void Start()
		{
			_body.SetActive(false);
		}
	}
}
