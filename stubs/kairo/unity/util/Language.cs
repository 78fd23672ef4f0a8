// Stands in for the engine's UI-language query.
using System.Globalization;

namespace kairo.unity.util
{
	public static class Language
	{
		public static bool Japanese()
		{
			return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja";
		}
	}
}
