/*
 * Shows its child hints only the first time the watched topic button becomes current, and marks
 * the TopicWorld tutorial complete as it shows them. The hints hide again when another button
 * becomes current or a topic is selected. It subscribes to ButtonTopic's static events in Start
 * and unsubscribes in OnDestroy.
 */
using UnityEngine;

namespace Geo
{
	public class TutorialTopicWorld : MonoBehaviour
	{
		[SerializeField] private ButtonTopic _topic;

		private void Start()
		{
			foreach (Transform child in transform)
				child.gameObject.SetActive(false);

			ButtonTopic.EventSetCurrent += OnSetCurrent;
			ButtonTopic.EventSelected += OnSelected;
		}

		private void OnDestroy()
		{
			ButtonTopic.EventSetCurrent -= OnSetCurrent;
			ButtonTopic.EventSelected -= OnSelected;
		}

		private void OnSetCurrent(ButtonTopic topic)
		{
			if (topic != _topic)
			{
				foreach (Transform child in transform)
					child.gameObject.SetActive(false);
				return;
			}

			if (TutorialController.IsCompleted(Tutorial.TopicWorld))
				return;

			foreach (Transform child in transform)
				child.gameObject.SetActive(true);

			TutorialController.Complete(Tutorial.TopicWorld);
		}

		private void OnSelected()
		{
			foreach (Transform child in transform)
				child.gameObject.SetActive(false);
		}
	}
}
