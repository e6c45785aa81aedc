/*
 * Shows in-level tutorial hints: a pointing arm over a card with a localized label beside it
 * telling which card to pick, and a panel whose OK button runs a callback. The label term depends
 * on the tutorial, on whether the topic is States, and on whether the card is the pair's first
 * type.
 */
using System;
using I2.Loc;
using UnityEngine;

namespace Geo
{
	public class TutorialLevel : MonoBehaviour
	{
		[SerializeField] private GameObject _arm;
		[SerializeField] private GameObject _labelSelectCard;

		[SerializeField] private GameObject _left;
		[SerializeField] private GameObject _right;

		[SerializeField] private GameObject _panel;
		[SerializeField] private Localize _text;

		private Action _onHodePanelFindNext;

		/// <summary>
		/// Only the three level tutorials are accepted; any other value throws before anything is
		/// shown.
		/// </summary>
		public void ShowHintSelectCard(Card card, Tutorial tutorial)
		{
			string term = null;
			switch (tutorial)
			{
				case Tutorial.LevelNameCapital:
					// In each pair, the first card type gets the select-first term and any other
					// card gets the select-second term. The States topic uses the terms ending in
					// State.
					if (GeoController.Topic == TypeTopic.States)
						term = card.Type == ConfigCard.Type.Name ? "TutorialLevelNameCapitalSelectFirstNameState" : "TutorialLevelNameCapitalSelectSecondCapitalState";
					else
						term = card.Type == ConfigCard.Type.Name ? "TutorialLevelNameCapitalSelectFirstName" : "TutorialLevelNameCapitalSelectSecondCapital";
					break;

				case Tutorial.LevelNameFlag:
					if (GeoController.Topic == TypeTopic.States)
						term = card.Type == ConfigCard.Type.Name ? "TutorialLevelNameFlagSelectFirstNameState" : "TutorialLevelNameFlagSelectSecondFlagState";
					else
						term = card.Type == ConfigCard.Type.Name ? "TutorialLevelNameFlagSelectFirstName" : "TutorialLevelNameFlagSelectSecondFlag";
					break;

				case Tutorial.LevelCapitalFlag:
					if (GeoController.Topic == TypeTopic.States)
						term = card.Type == ConfigCard.Type.Capital ? "TutorialLevelCapitalFlagSelectFirstCapitalState" : "TutorialLevelCapitalFlagSelectSecondFlagState";
					else
						term = card.Type == ConfigCard.Type.Capital ? "TutorialLevelCapitalFlagSelectFirstCapital" : "TutorialLevelCapitalFlagSelectSecondFlag";
					break;

				default:
					throw new Exception($"Invalid tutorial '{tutorial}' for component 'TutorialLevel'.");
			}

			_arm.transform.position = card.TransformHint.position;
			_arm.SetActive(true);

			// The label goes to the side opposite the arm. An arm right of its anchor (x > 0) puts
			// the label at the _left marker; otherwise it goes to _right, at the card's height.
			var xPos = _arm.GetComponent<RectTransform>().anchoredPosition.x > 0 ? _left.transform.position.x : _right.transform.position.x;
			_labelSelectCard.transform.position = new Vector3(xPos, card.transform.position.y, card.transform.position.z);
			_labelSelectCard.GetComponentInChildren<Localize>().Term = term;
			_labelSelectCard.SetActive(true);
		}

		public void HideHintSelectCard()
		{
			_arm.SetActive(false);
			_labelSelectCard.SetActive(false);
		}

		/// <summary>
		/// Only LevelNameCapital and LevelCapitalFlag show the panel and wait for OK; any other
		/// tutorial runs onHide at once.
		/// </summary>
		public void ShowPanelFindNext(Action onHide, Tutorial tutorial)
		{
			switch (tutorial)
			{
				case Tutorial.LevelNameCapital:
					_text.Term = "TutorialLevelBeCareful";
					_onHodePanelFindNext = onHide;
					_panel.SetActive(true);
					break;

				case Tutorial.LevelCapitalFlag:
					_text.Term = "TutorialLevelFindNext";
					_onHodePanelFindNext = onHide;
					_panel.SetActive(true);
					break;

				default:
					onHide();
					break;
			}
		}

		public void OnClickOkPanelFindNext()
		{
			_panel.SetActive(false);
			// Runs the callback saved by the last ShowPanelFindNext call that showed the panel.
			_onHodePanelFindNext();
		}
	}
}
