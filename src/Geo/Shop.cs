/*
 * Shop screen that, at start, scrolls to the panel of the product requested through Scene.LoadShop
 * and syncs the arrow to that position. The back button returns to the scene the shop was opened
 * from.
 */
using UnityEngine;
using UnityEngine.UI;
using Analytics;

namespace Geo
{
    public class Shop : MonoBehaviour
    {
        [SerializeField] private ScrollRect _scroll;
        [SerializeField] private PanelProduct[] _products;
        [SerializeField] private Arrow _arrow;

        public void OnClickBack()
        {
            Scene.LoadPrevious();
        }

        private void Start()
        {
            foreach( var p in _products )
            {
                if( p.Type == Scene.ShowProduct )
                {
                    _scroll.verticalNormalizedPosition = p.NormalizedY;
                    break;
                }
            }

            _arrow.OnScolling( _scroll.normalizedPosition );
            AnalyticsController.LogScreen( NameScene.Shop.ToString() );
        }
    }
}
