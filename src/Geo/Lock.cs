/*
 * Forwards clicks on a lock image to the static EventClick, which Zone uses to show its
 * need-more-stars message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    [RequireComponent( typeof( Button ) )]
    public class Lock : MonoBehaviour
    {
        public static Action EventClick = () => {};

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener( OnClick );
        }

        private void OnClick()
        {
            EventClick();
        }
    }
}
