/*
 * Counts down a level's time limit, which is the mechanics alpha multiplied by GeoController.Time,
 * in a coroutine that skips frames while Pause is set. The remaining fraction drives the bar fill
 * and the star count: 3 above 0.65, 2 above 0.35, then 1. An alarm plays at 0.11, and the count
 * drops to 0 when time runs out, at which point EventTimeLeft is raised. Level reads CountStars,
 * TimeSpend and Factor at the end of the round.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class LevelTimer : MonoBehaviour
    {
        [SerializeField]
        private Image _content;
        [SerializeField]
        private Image _star1;
        [SerializeField]
        private Image _star2;
        [SerializeField]
        private AudioClip _soundAlarm;
        private float _timeLeft;
        private float _duration;

        public Action EventTimeLeft = () => { };

        public bool Pause { get; set; }
        public float TimeSpend { get { return _duration - _timeLeft; } }

        public int CountStars { get; private set; }
        public float Factor
        {
            get
            {
                // Above 0.65 of the time left, the result rises linearly from 1 toward 1 +
                // FactorDec at a full bar; at or below 0.65 it goes from 1 toward 1 + FactorInc at
                // zero. For example, half the time left gives 1 + FactorInc * (1 - 0.5 / 0.65),
                // about 1 + 0.23 * FactorInc.
                var partLeft = _timeLeft / _duration;
                var partOver = partLeft > 0.65f ? GeoController.FactorDec * (partLeft - 0.65f) / (1 - 0.65f) : GeoController.FactorInc * (1 - partLeft / 0.65f);
                return 1 + partOver;
            }
        }

        private void Start()
        {
            _star1.enabled = true;
            _star2.enabled = true;
            _duration = GeoController.GetAlpha(GeoController.Mechanics) * GeoController.Time;
            _timeLeft = _duration;
            StartCoroutine(Tick());
        }

        private IEnumerator Tick()
        {
            CountStars = 3;
            yield return null;
            while (_timeLeft / _duration > 0.65f)
            {
                yield return null;
                // A paused frame's deltaTime is dropped, so paused time never counts against the
                // limit.
                if (Pause)
                {
                    continue;
                }
                _timeLeft -= Time.deltaTime;
                _content.fillAmount = _timeLeft / _duration;
            }
            // Each star image is hidden as soon as its threshold is passed, in step with
            // CountStars.
            _star2.enabled = false;

            CountStars = 2;
            yield return null;
            while (_timeLeft / _duration > 0.35f)
            {
                yield return null;
                if (Pause)
                {
                    continue;
                }
                _timeLeft -= Time.deltaTime;
                _content.fillAmount = _timeLeft / _duration;
            }
            _star1.enabled = false;

            CountStars = 1;
            while (_timeLeft / _duration > 0.11f)
            {
                yield return null;
                if (Pause)
                {
                    continue;
                }
                _timeLeft -= Time.deltaTime;
                _content.fillAmount = _timeLeft / _duration;
            }

            AudioController.PlaySound(_soundAlarm);
            while (_timeLeft > 0)
            {
                yield return null;
                if (Pause)
                {
                    continue;
                }
                _timeLeft -= Time.deltaTime;
                _content.fillAmount = _timeLeft / _duration;
            }

            // The last frame can push the time below zero, so it is clamped; TimeSpend then equals
            // the full duration.
            CountStars = 0;
            _timeLeft = 0;
            EventTimeLeft();
        }
    }
}
