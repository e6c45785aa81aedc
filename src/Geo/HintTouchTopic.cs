/*
 * Drives the touch-topic tutorial hints. On start it moves the pointer to a random topic button,
 * shows the arm only when the shown flag was still false, and shows the first label once. Making a
 * topic current hides both and may show the second label, which is hidden again when a topic is
 * confirmed through EventSelected.
 */
using UnityEngine;

namespace Geo
{
    public class HintTouchTopic : MonoBehaviour
    {
        [SerializeField]
        private ButtonTopic[] _topics;
        [SerializeField]
        private GameObject _arm;
        [SerializeField]
        private GameObject _labelTutorial0;
        [SerializeField]
        private GameObject _labelTutorial1;

        private void Start()
        {
            // The flag is read before it is set, so the arm appears only when it was false on
            // entry.
            _arm.SetActive(!GeoController.IsShowHintTouchTopic);
            GeoController.IsShowHintTouchTopic = true;

            // Integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
            // 1.
            transform.position = _topics[Random.Range(0, _topics.Length)].transform.position;

            ButtonTopic.EventSetCurrent += OnSetCurrent;
            ButtonTopic.EventSelected += OnSelected;

            if (TutorialController.IsCompleted(Tutorial.TouchTopic))
            {
                return;
            }

            TutorialController.Complete(Tutorial.TouchTopic);
            _labelTutorial0.SetActive(true);
        }

        private void OnDestroy()
        {
            ButtonTopic.EventSetCurrent -= OnSetCurrent;
            ButtonTopic.EventSelected -= OnSelected;
        }

        private void OnSetCurrent(ButtonTopic button)
        {
            _arm.SetActive(false);
            _labelTutorial0.SetActive(false);
            // The second label appears while this tutorial step is still open, or for a null
            // button even after the step is completed.
            if (TutorialController.IsCompleted(Tutorial.TouchSelectTopic) && button != null)
            {
                return;
            }
            TutorialController.Complete(Tutorial.TouchSelectTopic);
            _labelTutorial1.SetActive(true);
        }

        private void OnSelected()
        {
            _labelTutorial1.SetActive(false);
        }
    }
}
