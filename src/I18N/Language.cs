/*
 * Tracks the add-in's current UI language and the language found on the system. The static
 * constructor lists every ELanguage value and records its ISO code and display name. It then
 * matches the Windows UI culture's three-letter code against those codes, defaulting to English,
 * and uses the match for both properties. Only the current language can be changed afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZenteVex.Settings;

namespace ZenteVex.I18N
{
    public static class Language
    {
        private static readonly List<ELanguage> _listLanguages;

        private static readonly Dictionary<ELanguage, string> _dicLanguagesISO;

        private static readonly Dictionary<ELanguage, string> _dicLanguagesNames;

        public static ELanguage CurrentLanguage { get; private set; }

        public static ELanguage SystemLanguage { get; private set; }

        /// <summary>
        /// Returns a new copy each time, so callers cannot change the stored list.
        /// </summary>
        public static List<ELanguage> ListLanguages => new List<ELanguage>(_listLanguages);

        static Language()
        {
            Logger.Instance.Debug("Инициализуем класс с языками", "Language Init");

            // Every enum value is taken, so each value must be supported by ToISO and
            // ToInternalized, or this static constructor throws and the class becomes unusable.
            _listLanguages = ((ELanguage[]) typeof(ELanguage).GetEnumValues()).ToList();
            _dicLanguagesISO = new Dictionary<ELanguage, string>();
            _dicLanguagesNames = new Dictionary<ELanguage, string>();

            foreach (var eLanguage in _listLanguages)
            {
                _dicLanguagesISO.Add(eLanguage, eLanguage.ToISO());
                _dicLanguagesNames.Add(eLanguage, eLanguage.ToInternalized());
            }

            // For example, a Russian UI culture gives "rus", which matches ELanguage.Russian; a
            // German UI gives "deu", which matches nothing.
            var systemLanguage = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName;

            if (_dicLanguagesISO.ContainsValue(systemLanguage))
            {
                var language = _dicLanguagesISO.First(x => x.Value == systemLanguage).Key;
                SystemLanguage = language;
                CurrentLanguage = language;
            }
            else
            {
                // Any culture without a matching code falls back to English for both properties.
                SystemLanguage = ELanguage.English;
                CurrentLanguage = ELanguage.English;
            }
        }

        /// <summary>
        /// Only CurrentLanguage changes; SystemLanguage keeps the value detected at startup.
        /// </summary>
        public static void SetCurrentLanguage(ELanguage language)
        {
            CurrentLanguage = language;
        }
    }
}
