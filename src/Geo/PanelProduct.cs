/*
 * Shop entry for one product that starts a purchase by the product's enum name and greys itself
 * out once bought. OnRefresh runs at Start and after every completed purchase. It counts the panel
 * as purchased if either this product or the all-in-one product is owned, and it refreshes the
 * localized price.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Purchasing;

namespace Geo
{
    public class PanelProduct : MonoBehaviour
    {
        [Range( 0f, 1f )]
        public float NormalizedY;

        [SerializeField] private TypeProduct _type;
        [SerializeField] private Image _image;
        [SerializeField] private Localize _description;
        [SerializeField] private Button _button;
        [SerializeField] private Text _price;
        [SerializeField] private Material _grayscale;

        public TypeProduct Type { get { return _type; } }

        public void OnClickBuy()
        {
            PurchasingController.InitiatePurchase( _type.ToString() );
        }

        private void Start()
        {
            OnRefresh();
            PurchasingController.EventPurchaseDone += OnRefresh;
        }

        private void OnDestroy()
        {
            PurchasingController.EventPurchaseDone -= OnRefresh;
        }

        private void OnRefresh( string value = null )
        {
            var isPurchased = GeoController.IsPurchased( TypeProduct.All ) || GeoController.IsPurchased( _type );

            // When nothing is purchased the existing term is kept, so only the already-purchased
            // text ever replaces it.
            _description.Term = isPurchased ? "TextAlreadyPurchased" : _description.Term;
            _image.material = isPurchased ? _grayscale : null;
            _button.interactable = !isPurchased;
            _button.image.material = isPurchased ? _grayscale : null;

            _price.text = PurchasingController.GetLocalizedPrice( _type.ToString() );
        }
    }
}
