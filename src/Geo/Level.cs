/*
 * Runs one card-matching round. It builds a grid of Card instances sized by GeoController.Size,
 * deals GeoGenerator's card configs onto random slots, and drives play through a State machine.
 * SwitchTo runs each state's entry action and schedules the next state through SwitchToAfterDelay,
 * which sets the LevelTimer pause during the wait, while OnClickCard handles the first and second
 * picks. Find-pair keeps the cards face-up; the other mechanics preview all cards, flip them to
 * shirts and turn each pick face-up. The round ends when every card is matched or the timer runs
 * out, then it awards stars, logs analytics and loads the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Analytics;
using Ads;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class Level : MonoBehaviour
    {
        [SerializeField]
        private GridLayoutGroup _field;
        [SerializeField]
        private Card _prefabCard;
        [SerializeField]
        private LevelTimer _timer;
        [SerializeField]
        private Button _home;
        [SerializeField]
        private LevelEnding _ending;
        [SerializeField]
        private MenuRate _menuRate;
        [SerializeField]
        private TutorialLevel _tutorialLevel;
        [SerializeField]
        private AudioClip _soundSelect;
        [SerializeField]
        private AudioClip _soundWrong;
        private const float Alpha0 = 1.5f;
        private const float DurationSpin = 0.2f;
        private const float DurationHide = 0.33f;
        /// <summary>
        /// Seconds a mismatched pair stays visible before play continues.
        /// </summary>
        private const float DurationShowPairs = 1f;
        /// <summary>
        /// Seconds all cards stay face-up before they flip, used only when the mechanics is not
        /// find-pair.
        /// </summary>
        private const float DurationShowAll = 5f;

        /// <summary>
        /// OnClickCard reacts only in NullItemsSelected and FirstItemSelected, so clicks are
        /// ignored during spins, delays, the tutorial panel and the ending.
        /// </summary>
        private enum State
        {
            ShowAll,
            SpinToShirts,
            NullItemsSelected,
            SpinFirtsToFront,
            FirstItemSelected,
            SpinSecontToFront,
            ShowPair,
            HidePair,
            Ending,
            ShowPanelTutorial
        }

        /// <summary>
        /// Holds only cards still in play; matched cards are removed in HidePair.
        /// </summary>
        private List<Card> _cards = new List<Card>();
        private State _state;
        private Card _first;
        private Card _second;
        private NameScene _nextScene;

        /// <summary>
        /// Set only while a level tutorial runs. _tutorialFirst and _tutorialFirst's partner
        /// _tutorialSecond are the card types the player must pick in that order, and
        /// _tutorialAnswer is the answer shared by the hinted pair.
        /// </summary>
        private Tutorial? _tutorial = null;
        private ConfigCard.Type _tutorialFirst;
        private ConfigCard.Type _tutorialSecond = ConfigCard.Type.Capital;
        private int _tutorialAnswer;

        public void OnClickBack()
        {
            Scene.Load(NameScene.Zone);
        }

        private void Start()
        {
            // A timeout ends the round through the same ShowMenuEnding path that clearing the
            // board uses.
            _timer.EventTimeLeft += ShowMenuEnding;

            // The cards must exist before GenerateLevel deals configs onto them and before
            // TutorialIsAvailable checks their types.
            CreateCards();
            GenerateLevel();

            // This starts the state machine. The tutorial fields set below are first read in
            // NullItemsSelected, which is reached only after a coroutine yield, so they are ready
            // by then.
            SwitchTo(State.ShowAll);

            // Only the first tutorial in this order that is not yet completed, and whose two card
            // types both appear among the dealt cards, is started.
            if (!TutorialController.IsCompleted(Tutorial.LevelNameCapital) && TutorialIsAvailable(Tutorial.LevelNameCapital))
            {
                _tutorial = Tutorial.LevelNameCapital;
                _tutorialFirst = ConfigCard.Type.Name;
                _tutorialSecond = ConfigCard.Type.Capital;
                TutorialController.Start(_tutorial.Value);
            }
            else if (!TutorialController.IsCompleted(Tutorial.LevelNameFlag) && TutorialIsAvailable(Tutorial.LevelNameFlag))
            {
                _tutorial = Tutorial.LevelNameFlag;
                _tutorialFirst = ConfigCard.Type.Name;
                _tutorialSecond = ConfigCard.Type.Flag;
                TutorialController.Start(_tutorial.Value);
            }
            else if (!TutorialController.IsCompleted(Tutorial.LevelCapitalFlag) && TutorialIsAvailable(Tutorial.LevelCapitalFlag))
            {
                _tutorial = Tutorial.LevelCapitalFlag;
                _tutorialFirst = ConfigCard.Type.Capital;
                _tutorialSecond = ConfigCard.Type.Flag;
                TutorialController.Start(_tutorial.Value);
            }

            // The banner shows only for players with no purchases; OnDestroy hides it when the
            // scene ends.
            if (!GeoController.IsAnyPurchased)
            {
                AdsController.ShowBanner();
            }

            AnalyticsController.LogScreen(NameScene.Level.ToString());
        }

        private void OnDestroy()
        {
            AdsController.HideBanner();
        }

        private void CreateCards()
        {
            // The field's size is split evenly into columns (Size.X) and rows (Size.Y), minus
            // spacing. For example, a field 600 wide with 4 columns and spacing 10 gives cells 140
            // wide.
            _field.cellSize = new Vector2(_field.GetComponent<RectTransform>().sizeDelta.x / GeoController.Size.X - _field.spacing.x,
                _field.GetComponent<RectTransform>().sizeDelta.y / GeoController.Size.Y - _field.spacing.y);

            // One card is created for each grid cell, row by row, and each card's click is routed
            // to OnClickCard.
            for (int i = 0; i < GeoController.Size.Y; i++)
            {
                for (int j = 0; j < GeoController.Size.X; j++)
                {
                    var card = Instantiate(_prefabCard, _field.transform);
                    _cards.Add(card);
                    card.EventClick += OnClickCard;
                }
            }
        }

        private void GenerateLevel()
        {
            var configsCard = GeoGenerator.Cards;
            // Each config goes to a random card that has no config yet; that card is then removed
            // from this working copy, so no card gets two configs and _cards itself stays intact.
            var cards = new List<Card>(_cards);

            foreach (var config in configsCard)
            {
                int index = UnityEngine.Random.Range(0, cards.Count);
                cards[index].Config = config;
                cards.RemoveAt(index);
            }
        }

        /// <summary>
        /// A tutorial is possible only if the dealt cards include both of the types it pairs.
        /// </summary>
        private bool TutorialIsAvailable(Tutorial tutorial)
        {
            switch (tutorial)
            {
                case Tutorial.LevelNameCapital:
                    return _cards.Exists(c => c.Type == ConfigCard.Type.Name) && _cards.Exists(c => c.Type == ConfigCard.Type.Capital);
                case Tutorial.LevelNameFlag:
                    return _cards.Exists(c => c.Type == ConfigCard.Type.Name) && _cards.Exists(c => c.Type == ConfigCard.Type.Flag);
                case Tutorial.LevelCapitalFlag:
                    return _cards.Exists(c => c.Type == ConfigCard.Type.Capital) && _cards.Exists(c => c.Type == ConfigCard.Type.Flag);
                default:
                    return false;
            }
        }

        private void OnClickCard(Card card)
        {
            switch (_state)
            {
                case State.NullItemsSelected:
                    // _state is set at once instead of waiting for the coroutine, and this decides
                    // how the next click is handled. In find-pair it already counts as the second
                    // pick; otherwise it is ignored until the card has spun to its front.
                    _state = GeoController.Mechanics.IsFindPair() ? State.FirstItemSelected : State.SpinFirtsToFront;
                    _first = card;
                    _first.Pick();
                    StartCoroutine(SwitchToAfterDelay(0, _state));
                    AudioController.PlaySound(_soundSelect);
                    break;
                case State.FirstItemSelected:
                    _second = card;
                    _second.Pick();

                    // Picking the same card twice cancels the pick. Find-pair returns to no
                    // selection, and the other mechanics flip every card back to its shirt.
                    if (_first == _second)
                    {
                        _state = GeoController.Mechanics.IsFindPair() ? State.NullItemsSelected : State.SpinToShirts;
                        StartCoroutine(SwitchToAfterDelay(0, _state));
                    }
                    else
                    {
                        // Find-pair cards are already face-up, so they can be compared at once;
                        // otherwise the second card must spin first.
                        _state = GeoController.Mechanics.IsFindPair() ? State.ShowPair : State.SpinSecontToFront;
                        StartCoroutine(SwitchToAfterDelay(0, _state));
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets _state and runs the entry action for that state. States with a follow-up schedule
        /// it through SwitchToAfterDelay, while NullItemsSelected and FirstItemSelected wait for
        /// OnClickCard.
        /// </summary>
        private void SwitchTo(State state)
        {
            _state = state;

            switch (state)
            {
                case State.ShowAll:
                    // Find-pair skips the preview, since its cards stay face-up.
                    float duration = GeoController.Mechanics.IsFindPair() ? 0 : DurationShowAll;
                    var next = GeoController.Mechanics.IsFindPair() ? State.NullItemsSelected : State.SpinToShirts;
                    StartCoroutine(SwitchToAfterDelay(duration, next));
                    break;
                case State.SpinToShirts:
                    _cards.ForEach(c => c.ShowShirt());
                    StartCoroutine(SwitchToAfterDelay(DurationSpin, State.NullItemsSelected));
                    break;
                case State.NullItemsSelected:
                    // Clears the gray left by a find-pair mismatch and the picked look of the
                    // previous pair before both references are dropped.
                    _cards.ForEach(c => c.Gray = false);

                    if (_first != null)
                    {
                        _first.Normal();
                    }

                    if (_second != null)
                    {
                        _second.Normal();
                    }

                    _first = null;
                    _second = null;

                    // During a tutorial, only the first card of type _tutorialFirst stays
                    // unlocked, so the player must pick it. Its answer is remembered to find the
                    // matching second card. The pause is set after SwitchToAfterDelay has already
                    // unpaused the timer, so the timer stays stopped while the hint is up.
                    if (_tutorial != null)
                    {
                        _timer.Pause = true;
                        _cards.ForEach(c => c.Lock = true);
                        var card = _cards.Find(c => c.Type == _tutorialFirst);
                        card.Lock = false;
                        _tutorialLevel.ShowHintSelectCard(card, _tutorial.Value);
                        _tutorialAnswer = card.Answer;
                    }
                    break;
                case State.SpinFirtsToFront:
                    _first.ShowFront();
                    StartCoroutine(SwitchToAfterDelay(0, State.FirstItemSelected));
                    break;
                case State.FirstItemSelected:
                    // Locks the first card and hints the card of type _tutorialSecond that has the
                    // same answer, with the timer stopped again.
                    if (_tutorial != null)
                    {
                        _first.Lock = true;
                        _tutorialLevel.HideHintSelectCard();
                        _timer.Pause = true;

                        var card = _cards.Find(c => c.Type == _tutorialSecond && c.Answer == _tutorialAnswer);
                        card.Lock = false;
                        _tutorialLevel.ShowHintSelectCard(card, _tutorial.Value);
                    }
                    break;
                case State.SpinSecontToFront:
                    _second.ShowFront();
                    StartCoroutine(SwitchToAfterDelay(DurationSpin, State.ShowPair));
                    break;
                case State.ShowPair:
                    // Equal Answer values make a match. The follow-up state goes into the local
                    // parameter, not _state, so _state stays ShowPair and clicks are ignored until
                    // the delay ends.
                    if (_first.Answer == _second.Answer)
                    {
                        state = State.HidePair;

                        if (_tutorial != null)
                        {
                            _tutorialLevel.HideHintSelectCard();
                            _cards.ForEach(c => c.Lock = false);
                        }

                        AudioController.PlaySound(_soundSelect);
                    }
                    else
                    {
                        _first.Wrong();
                        _second.Wrong();

                        if (GeoController.Mechanics.IsFindPair())
                        {
                            // In find-pair a mismatch grays every other card during the pause;
                            // NullItemsSelected clears the gray afterwards.
                            _cards.ForEach(c => c.Gray = c != _first && c != _second);
                        }

                        state = GeoController.Mechanics.IsFindPair() ? State.NullItemsSelected : State.SpinToShirts;

                        AudioController.PlaySound(_soundWrong);
                    }
                    // A match moves on at once with the timer paused. A mismatch waits
                    // DurationShowPairs seconds with the pause argument false, so the timer keeps
                    // running during that wait.
                    StartCoroutine(SwitchToAfterDelay(state == State.HidePair ? 0 : DurationShowPairs, state, state == State.HidePair));
                    break;
                case State.HidePair:
                    // Removing matched cards from _cards keeps later ForEach and Find calls and
                    // the empty check away from them.
                    _first.Hide();
                    _cards.Remove(_first);
                    _second.Hide();
                    _cards.Remove(_second);

                    // A tutorial round always goes to ShowPanelTutorial after its one guided pair.
                    // Otherwise play continues while cards remain, and the last pair leads to
                    // Ending after DurationHide seconds.
                    state = _tutorial != null ? State.ShowPanelTutorial : _cards.Count > 0 ? State.NullItemsSelected : State.Ending;
                    StartCoroutine(SwitchToAfterDelay(state == State.Ending ? DurationHide : 0, state));
                    break;
                case State.Ending:
                    ShowMenuEnding();
                    break;
                case State.ShowPanelTutorial:
                    _timer.Pause = true;

                    // The panel's callback, OnHidePanelFindNext, completes the tutorial and
                    // resumes normal play.
                    _tutorialLevel.ShowPanelFindNext(OnHidePanelFindNext, _tutorial.Value);
                    break;
            }
        }

        private void OnHidePanelFindNext()
        {
            // _tutorial is cleared before returning to NullItemsSelected, so that state skips the
            // tutorial lock; the cards were already unlocked when the guided pair matched.
            TutorialController.Complete(_tutorial.Value);
            _tutorial = null;
            _timer.Pause = false;
            StartCoroutine(SwitchToAfterDelay(0, State.NullItemsSelected));
        }

        /// <summary>
        /// Sets the timer pause for the length of the delay, then always unpauses before entering
        /// the next state. Any pause a state needs must therefore be set inside SwitchTo.
        /// </summary>
        private IEnumerator SwitchToAfterDelay(float delay, State next, bool pause = true)
        {
            _timer.Pause = pause;
            yield return new WaitForSeconds(delay);
            _timer.Pause = false;
            SwitchTo(next);
        }

        /// <summary>
        /// Reached either from the Ending state or from the timer's EventTimeLeft. It hides all
        /// cards, disables the home button and stops the timer.
        /// </summary>
        private void ShowMenuEnding()
        {
            _cards.ForEach(c => c.gameObject.SetActive(false));
            _home.interactable = false;
            _timer.Pause = true;

            // Stars holds the best result stored for the current level, so a value of zero or less
            // means the level had no stars before this round.
            var isFirstWin = GeoController.Stars <= 0;

            // AddStars collects the indexes of newly earned stars: those at or above the previous
            // best and below this round's count. For example, a previous best of 1 and CountStars
            // of 3 add indexes 1 and 2.
            GeoController.AddStars.Clear();
            for (int i = 0; i < 3; i++)
            {
                if (i < GeoController.Stars || i >= _timer.CountStars)
                {
                    continue;
                }

                GeoController.AddStars.Add(i);
            }

            // Only an improvement is stored.
            GeoController.Stars = Mathf.Max(GeoController.Stars, _timer.CountStars);

            _ending.Show(_timer.CountStars, OnHideMenuEnding);

            // Scaling the stored alpha by the timer's Factor changes the next round's duration,
            // because LevelTimer multiplies this alpha by GeoController.Time.
            GeoController.SetAlpha(GeoController.Mechanics, GeoController.GetAlpha(GeoController.Mechanics) * _timer.Factor);

            // Zone and level are logged 1-based.
            var eventCategory = string.Format("Mechanics: {0} Topic: {1} Zone: {2} Level: {3}", GeoController.Mechanics.ToString(), GeoController.Topic.ToString(), GeoController.Zone + 1, GeoController.Level + 1);
            var eventLabel = string.Format("Stars: {0}", _timer.CountStars);
            AnalyticsController.LogTiming("Time level", Mathf.RoundToInt(_timer.TimeSpend), eventCategory, eventLabel);

            var action = string.Format("Completed level - Mechanics: {0} Topic: {1}", GeoController.Mechanics.ToString(), GeoController.Topic.ToString());
            eventCategory = string.Format("Zone: {0}", GeoController.Zone + 1);
            eventLabel = string.Format("Level: {0}", GeoController.Level + 1);
            AnalyticsController.LogEvent(action, eventCategory, eventLabel, _timer.CountStars);

            eventCategory = string.Format("Mechanics: {0} Topic: {1} Zone: {2} Level: {3}", GeoController.Mechanics.ToString(), GeoController.Topic.ToString(), GeoController.Zone + 1, GeoController.Level + 1);
            AnalyticsController.LogEvent("Alpha", eventCategory, GeoController.GetAlpha(GeoController.Mechanics).ToString(), 0);

            // Progress is logged only when the level had no stars before this round.
            if (!isFirstWin)
            {
                return;
            }

            var valueProgress = GeoController.CountCompletedLevels + " / " + GeoController.CountLevels;
            AnalyticsController.LogEvent("Progress", valueProgress, string.Empty, GeoController.CountCompletedLevels);
        }

        private void OnHideMenuEnding(NameScene next)
        {
            _nextScene = next;

            // A three-star round is reported to the rate controller. The rate menu appears only
            // when a rating is wanted and the round earned at least one star, and either way Close
            // loads the scene chosen in LevelEnding.
            if (_timer.CountStars == 3)
            {
                Rate.RateController.CompletedLevel();
            }

            if (Rate.RateController.IsNeedRate && _timer.CountStars > 0)
            {
                _menuRate.Show(Close);
            }
            else
            {
                Close();
            }
        }

        private void Close()
        {
            Scene.Load(_nextScene);
        }
    }
}
