/*
 * Scroll-arrow button that pages a ScrollRect vertically by a fixed step and flips to point the
 * other way at either end. OnScolling must be fed the scroll's normalized position for the
 * direction to follow the view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    [RequireComponent( typeof( RectTransform ), typeof( Button ) )]
    public class Arrow : MonoBehaviour
    {
        [SerializeField] private ScrollRect _scroll;

        private RectTransform _rectTransform;
        private bool _isToDown = true;

        public void OnScolling( Vector2 point )
        {
            if( point.y < 0.01f )
            {
                _rectTransform.localScale = new Vector3( 1, -1, 1 );
                _isToDown = false;
            }
            else if( point.y > 0.99f )
            {
                _rectTransform.localScale = new Vector3( 1, 1, 1 );
                _isToDown = true;
            }
        }

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            GetComponent<Button>().onClick.AddListener( OnClick );
        }

        private void OnClick()
        {
            const float offset = 0.34f;

            // The step is clamped to the 0 to 1 range. From 1, clicks go to 0.66, 0.32, then 0,
            // and reaching 0 flips the arrow upward.
            _scroll.verticalNormalizedPosition = Mathf.Clamp01( _scroll.verticalNormalizedPosition + (_isToDown ? -offset : offset) );
            OnScolling( _scroll.normalizedPosition );
        }
    }
}
