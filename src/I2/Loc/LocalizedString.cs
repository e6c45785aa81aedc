/*
 * Wraps a term so it can be stored like a string and turned into its current translation each time
 * it is read.
 */
using UnityEngine;

namespace I2.Loc
{
    [System.Serializable]
    public struct LocalizedString
    {
        public string mTerm;
		public bool   mRTL_IgnoreArabicFix;
		public int    mRTL_MaxLineLength;
		public bool   mRTL_ConvertNumbers;

        public static implicit operator string(LocalizedString s) { return s.ToString(); }
        public static implicit operator LocalizedString(string term) { return new LocalizedString() { mTerm = term }; }

        public override string ToString()
        {
            // The RTL flags are stored inverted: with default false values, the RTL fix is applied
            // and numbers are ignored. Localization parameters are then substituted.
            var value = LocalizationManager.GetTermTranslation(mTerm, !mRTL_IgnoreArabicFix, mRTL_MaxLineLength, !mRTL_ConvertNumbers);
            LocalizationManager.ApplyLocalizationParams(ref value, null);

			return value;
        }
    }
}
