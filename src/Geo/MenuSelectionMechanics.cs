/*
 * Popup for choosing between the find-pair and hidden find-pair mechanics. ShowSelect offers both
 * options with a title, while ShowSwitch offers only the mechanic not currently selected. Either
 * choice stores the mechanic in GeoController and loads the topic scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class MenuSelectionMechanics : MonoBehaviour
    {
        [SerializeField] private GameObject _title;
        [SerializeField] private GameObject _findPair;
        [SerializeField] private GameObject _findPairHidden;

        public void ShowSelect()
        {
            _findPair.SetActive( true );
            _findPairHidden.SetActive( true );
            _title.SetActive( true );
            gameObject.SetActive( true );
        }

        public void ShowSwitch()
        {
            _title.SetActive( false );
            // The two buttons take opposite values of IsFindPair, so exactly one of them is
            // visible.
            _findPair.SetActive( !GeoController.Mechanics.IsFindPair() );
            _findPairHidden.SetActive( GeoController.Mechanics.IsFindPair() );
            gameObject.SetActive( true );
        }

        public void OnClickClose()
        {
            gameObject.SetActive( false );
        }

        public void OnClickFindPair()
        {
            GeoController.Mechanics = Mechanics.FindPair;
            Scene.Load( NameScene.Topic );
        }

        public void OnClickFindPairHidden()
        {
            GeoController.Mechanics = Mechanics.FindPairHidden;
            Scene.Load( NameScene.Topic );
        }
    }
}
