/*
 * Shorthand overloads for translating a term from script. Each one forwards to
 * LocalizationManager.GetTermTranslation and fills any omitted argument with a default.
 */
namespace I2.Loc
{
	public static class ScriptLocalization
	{
        public static string Get (string Term) 
		{
			// The RTL fix follows the current language's direction. The shorter overloads use a
			// line length of 0 and ignoreNumbers false.
			return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false);
		}

		public static string Get (string Term, bool FixForRTL )
		{
			return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false);
		}

		public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL)
		{
			return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false);
		}

		public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers )
		{
			return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers);
		}
	}
}
