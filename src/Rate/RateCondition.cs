/*
 * Tracks progress toward showing a rate prompt, serialized so Unity and JsonUtility can store it.
 * The type decides what counts: EnterGame only advances EnteringGameRepeatedly, CompletedLevel
 * only advances CompletedLevel, and IsDone compares the count with the goal for both. Reset
 * rewinds the count differently for each type.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Rate
{
    [Serializable]
    public class RateCondition
    {
        public enum Type : int
        {
            EnteringGameRepeatedly,
            CompletedLevel
        }

        [SerializeField] private Type _type;
        [SerializeField] private int _goal;
        [SerializeField] private int _value;


        public void Reset()
        {
            switch (_type)
            {
                case Type.EnteringGameRepeatedly:
                    // Leaves the count one short, so the next EnterGame completes it again: with
                    // goal 5 the value becomes 4, and one more entry reaches 5.
                    _value = _goal - 1;
                    break;
                case Type.CompletedLevel:
                    // Level completions start over from zero, so the full goal of levels is needed
                    // again.
                    _value = 0;
                    break;
            }
        }

        public bool IsDone()
        {
            switch (_type)
            {
                case Type.EnteringGameRepeatedly:
                    return _value >= _goal;
                case (Type.CompletedLevel):
                    return _value >= _goal;
            }
            // Reached only for a type value outside the enum, for example from edited serialized
            // data.
            return false;
        }

        public void EnterGame()
        {
            switch (_type)
            {
                case Type.EnteringGameRepeatedly:
                    _value++;
                    break;
            }
        }

        public void CompletedLevel()
        {
            switch (_type)
            {
                case (Type.CompletedLevel):
                    _value++;
                    break;
            }
        }
    }
}
