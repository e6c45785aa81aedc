/*
 * Drives one memory-game card: Config fills it with a localized term or a flag image, animator
 * bools switch between front, back and hidden, and clicks go out through EventClick unless Lock is
 * set. Background colors depend on the card type and on whether GeoController.Mechanics is the
 * find-pair mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Linq;

namespace Geo
{
	public class Card : MonoBehaviour
	{
		public bool Lock;
		public Transform TransformHint;

		[SerializeField] private Animator _animator;
		[SerializeField] private Localize _localize;
		[SerializeField] private GameObject _imageBody;
		[SerializeField] private Image _image;
		[SerializeField] private Image _pick;
		[SerializeField] private Image _wrong;
		[SerializeField] private Image _back;
		[SerializeField] private Color _backName = Color.white;
		[SerializeField] private Color _backCapital = Color.white;
		[SerializeField] private Color _backNameHidden = Color.white;
		[SerializeField] private Color _backCapitalHidden = Color.white;
		[SerializeField] private Color _disable = Color.white;

		public Action<Card> EventClick = a => { };

		public void OnClick()
		{
			if (Lock) return;
			EventClick(this);
		}

		public void ShowFront()
		{
			ResetValues();
			_animator.SetBool("ShowFront", true);
		}

		public void ShowShirt()
		{
			ResetValues();
			_animator.SetBool("ShowShirt", true);
		}

		public void Hide()
		{
			// Hidden cards stay locked, so OnClick ignores them.
			Lock = true;
			ResetValues();
			_animator.SetBool("Hide", true);
		}

		/// <summary>
		/// Clears all three state bools so that the one set afterwards is the only active state.
		/// </summary>
		private void ResetValues()
		{
			_animator.SetBool("ShowFront", false);
			_animator.SetBool("ShowShirt", false);
			_animator.SetBool("Hide", false);
		}

		public ConfigCard Config
		{
			set
			{
				Type = value.TypeValue;
				Answer = value.Answer;
				if (value.ValueSprite == null)
				{
					_localize.gameObject.SetActive(true);
					_localize.Term = value.ValueTerm;
					_imageBody.SetActive(false);
					// Text cards take the name or capital color, and use the hidden-variant colors
					// when the mechanics is not find-pair.
					_back.color = GeoController.Mechanics.IsFindPair() ? (Type == ConfigCard.Type.Name ? _backName : _backCapital) : (Type == ConfigCard.Type.Name ? _backNameHidden : _backCapitalHidden);
				}
				else
				{
					_localize.gameObject.SetActive(false);
					_imageBody.SetActive(true);
					_image.sprite = value.ValueSprite;
					// Fits every child AspectRatioFitter to the sprite's width over height; for
					// example, a 300x200 flag gives 1.5.
					_imageBody.GetComponentsInChildren<AspectRatioFitter>().ToList().ForEach(a => a.aspectRatio = value.ValueSprite.rect.size.x / value.ValueSprite.rect.size.y);
					_back.color = Color.white;
				}
			}
		}

		public void Pick()
		{
			// The pick marker appears only in find-pair mechanics; otherwise the call just clears
			// the wrong marker.
			_pick.enabled = GeoController.Mechanics.IsFindPair();
			_wrong.enabled = false;
		}

		public void Wrong()
		{
			_pick.enabled = false;
			_wrong.enabled = true;
		}

		public void Normal()
		{
			_pick.enabled = false;
			_wrong.enabled = false;
		}

		public ConfigCard.Type Type { get; private set; }

		public int Answer { get; private set; }

		public bool Gray
		{
			set
			{
				// True shows the disabled color; false works out the type color again.
				_back.color = value ? _disable : (GeoController.Mechanics.IsFindPair() ? (Type == ConfigCard.Type.Name ? _backName : _backCapital) : (Type == ConfigCard.Type.Name ? _backNameHidden : _backCapitalHidden));
			}
		}

		private void RefrashColor()
		{
		}
	}
}
