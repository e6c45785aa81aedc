/*
 * Localization data types: a language flag, a translation request carrying a term, its source
 * language and target results, and auto-translation flags.
 */
namespace I2.Loc
{
	#region Types

	public enum eLanguageDataFlags{ DISABLED=1 }

	public struct TranslationRequest
	{
		public string	Term, Text;
		public string	LanguageCode;

		public string[]	TargetLanguagesCode;
		public string[]	Results;
	}

	public enum TranslationFlag : byte { AutoTranslated_Normal=1, AutoTranslated_Touch=2, AutoTranslated_All=255 };
	#endregion

}
