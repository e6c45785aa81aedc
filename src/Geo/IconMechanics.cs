/*
 * A menu button for the current GeoController mechanics: its icon depends on IsFindPair, its label
 * is localized from the mechanics term, and a click opens the switch in MenuSelectionMechanics.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	public class IconMechanics : MonoBehaviour
	{
		[SerializeField] private Sprite _findPair;
		[SerializeField] private Sprite _findPairHidden;
		[SerializeField] private MenuSelectionMechanics _menuSelectionMechanics;
		[SerializeField] private Image _icon;

		private void Start()
		{
			_icon.sprite = GeoController.Mechanics.IsFindPair() ? _findPair : _findPairHidden;
			GetComponentInChildren<I2.Loc.Localize>().Term = GeoController.Mechanics.ToTerm();
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		private void OnClick()
		{
			_menuSelectionMechanics.ShowSwitch();
		}
	}
}
