// Stand-in for I2 Localization: the current language and the translation of a term (null when the
// term has none), from terms the host loads.
using System.Collections.Generic;
using System.Text.Json;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";
        static Dictionary<string, Dictionary<string, string>> terms = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>Host: the terms as {"term": {"English": "...", "Polish": "..."}}.</summary>
        public static void LoadTerms(string json) =>
            terms = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(json);

        public static string GetTranslation(string term) =>
            term != null && terms.TryGetValue(term, out var t) && t.TryGetValue(CurrentLanguage, out var s) ? s : null;
    }

    public static class ScriptLocalization
    {
        public static string Get(string term) => LocalizationManager.GetTranslation(term);
    }
}
