/*
 * Disables the attached button while any of the listed tutorial steps runs and re-enables it when
 * such a step completes. Start subscribes to both events and also replays already active tutorials
 * through CallForActiveTutorials. Because of that replay, a step that began before this object
 * existed still disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Geo
{
    [RequireComponent( typeof( Button ) )]
    public class DisableButtonOnTutorial : MonoBehaviour
    {
        [SerializeField] private Tutorial[] _tutorials;
        private Button _button;

        private void Start()
        {
            _button = GetComponent<Button>();

            TutorialController.EventStartTutorial += OnStartTutorial;
            TutorialController.CallForActiveTutorials( OnStartTutorial );
            TutorialController.EventCompleteTutorial += OnCompleteTutorial;
        }

        private void OnDestroy()
        {
            TutorialController.EventStartTutorial -= OnStartTutorial;
            TutorialController.EventCompleteTutorial -= OnCompleteTutorial;
        }

        private void OnStartTutorial( Tutorial part )
        {
            if( !Array.Exists( _tutorials, p => p == part ) )
            {
                return;
            }

            _button.enabled = false;
        }

        private void OnCompleteTutorial( Tutorial part )
        {
            if( !Array.Exists( _tutorials, p => p == part ) )
            {
                return;
            }

            _button.enabled = true;
        }
    }
}
