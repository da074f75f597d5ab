/*
 * Keeps the process-wide display language and the language detected from Windows. The static
 * constructor lists every ELanguage value and records each one's ISO code and display name. It
 * then picks the startup language by matching the UI culture's three-letter code.
 * SetCurrentLanguage later changes only the display language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZenteVex.Localization
{
    public static class Language
    {
        /// <summary>
        /// Текущий язык отображения
        /// </summary>
        public static ELanguage CurrentLanguage { get; private set; }

        /// <summary>
        /// Язык, установленный в Винде
        /// </summary>
        public static ELanguage SystemLanguage { get; private set; }

        /// <summary>
        /// Список языков, представленный в программе
        /// </summary>
        public static List<ELanguage> ListLanguages => new List<ELanguage>(_listLanguages);

        /// <summary>
        /// Read only through ListLanguages, which returns a new copy on each call so callers cannot
        /// alter this list.
        /// </summary>
        private static readonly List<ELanguage> _listLanguages;

        private static readonly Dictionary<ELanguage, string> _dicLanguagesISO;
        private static readonly Dictionary<ELanguage, string> _dicLanguagesNames;

        /// <summary>
        /// Статический конструктор
        /// </summary>
        static Language()
        {
            _listLanguages = ((ELanguage[])Enum.GetValues(typeof(ELanguage))).Where(c => c != ELanguage.None).ToList();

            _dicLanguagesISO = new Dictionary<ELanguage, string>();
            _dicLanguagesNames = new Dictionary<ELanguage, string>();

            foreach (var language in _listLanguages)
            {
                _dicLanguagesISO.Add(language, language.ToISO());
                _dicLanguagesNames.Add(language, language.ToInternalized());
            }

            var systemLanguage = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName;
            if (_dicLanguagesISO.ContainsValue(systemLanguage))
            {
                // Example: a UI culture code of rus selects Russian, while an unmatched code such
                // as deu falls to the English branch.
                var language = _dicLanguagesISO.First(c => c.Value == systemLanguage).Key;
                SystemLanguage = CurrentLanguage = language;
            }
            else
            {
                SystemLanguage = CurrentLanguage = ELanguage.English;
            }
        }

        /// <summary>
        /// Установить текущий язык отображения в программе
        /// </summary>
        public static void SetCurrentLanguage(ELanguage language)
        {
            // SystemLanguage is left unchanged.
            CurrentLanguage = language;
        }
    }
}
