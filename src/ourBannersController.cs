/*
 * Empty MonoBehaviour component with no fields or behaviour of its own.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class ourBannersController : MonoBehaviour
{
}
