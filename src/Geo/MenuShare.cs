/*
 * A share dialog: Show fills the title and text and keeps the share string and a callback; the
 * buttons hide it and report true after sharing, false on close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	public class MenuShare : MonoBehaviour
	{
		[SerializeField] private Text _title;
		[SerializeField] private Text _text;
		[SerializeField] private AudioClip _soundShow;

		private Action<bool> _onClose;
		private string _share;

		public void Show(Action<bool> onColse, string title, string text, string share)
		{
			_title.text = title;
			_text.text = text;
			_share = share;
			gameObject.SetActive(true);
			// A null callback is replaced by a no-op, so the button handlers can call it
			// unconditionally.
			_onClose = onColse ?? new Action<bool>(a => { });
			AudioController.PlaySound(_soundShow);
		}

		public void OnClickShare()
		{
			Share.ShareController.Share(_share);
			gameObject.SetActive(false);
			_onClose(true);
		}

		public void OnClickClose()
		{
			gameObject.SetActive(false);
			_onClose(false);
		}
	}
}
