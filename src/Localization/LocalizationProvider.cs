/*
 * Indexes every translation class at startup and serves translated strings by class name and key.
 * The static constructor finds all types in the Translations namespace below this one, builds a
 * LocalizationLibrary for each and keys it by simple type name. Translate and TranslateDic resolve
 * ELanguage.None to the current language, find the library and its dictionary, and delegate the
 * lookup. An unknown class or language yields empty results instead of an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenteVex.Localization
{
    public static class LocalizationProvider
    {
        #region Fields

        private const string TranslationNamespace = "Translations";

        public const string CommonTitle = "title";

        public static ELanguage CurLanguage => Language.CurrentLanguage;

        /// <summary>
        /// Keyed by simple type name, such as AddInUpdate, which is the string callers pass as
        /// translationClass.
        /// </summary>
        private static readonly Dictionary<string, LocalizationLibrary> _dicLibraries;

        #endregion

        #region Ctor

        static LocalizationProvider()
        {
            _dicLibraries = new Dictionary<string, LocalizationLibrary>();

            // Touching ListLanguages runs Language's static constructor, which fixes the language
            // list and current language before any library is built. The value itself is unused.
            var _ = Language.ListLanguages; //Нужно для линкера типов

            // Загружаем все переводы в индексы
            var fullTranslationNamespace = typeof(LocalizationProvider).Namespace + "." + TranslationNamespace;
            var myType = Assembly.GetExecutingAssembly().GetTypes();
            // Matches the namespace exactly, so types in deeper namespaces are not loaded.
            var libraries = myType.Where(t => t.Namespace == fullTranslationNamespace).ToList();
            foreach (var library in libraries)
                _dicLibraries.Add(library.Name, new LocalizationLibrary(library.Name, library.FullName));
        }

        #endregion

        #region Api

        /// <summary>
        /// Получить индекс локализации класса
        /// </summary>
        /// <param name="className">Имя класса</param>
        /// <returns></returns>
        public static LocalizationLibrary GetLibrary(string className)
        {
            return _dicLibraries.TryGetValue(className, out var library) ? library : null;
        }

        /// <summary>
        /// Получить локализованную строку по ключу
        /// </summary>
        /// <param name="translationClass">Класс локализации</param>
        /// <param name="fieldToTranslate">Ключ перевода</param>
        /// <param name="language">Язык перевода</param>
        /// <returns></returns>
        public static string Translate(string translationClass, string fieldToTranslate, ELanguage language = ELanguage.None)
        {
            // Example: with English current, Translate("AddInUpdate", "form_title") returns
            // "Updates downloading".
            if (language == ELanguage.None) language = Language.CurrentLanguage;

            if (_dicLibraries.TryGetValue(translationClass, out var library) 
            && library.TryToGetDictionary(language, out var dictionary))
                return dictionary.GetTranslation(fieldToTranslate);

            return string.Empty;
        }


        /// <summary>
        /// Получить массив локализованных строк по массиву ключей
        /// </summary>
        /// <param name="translationClass">Класс локализации</param>
        /// <param name="language">Язык перевода</param>
        /// <param name="fieldsToTranslate">Массив ключей перевода</param>
        /// <returns></returns>
        public static string[] Translate(string translationClass, ELanguage language = ELanguage.None, params string[] fieldsToTranslate)
        {
            // A call with two string arguments binds to the single-key overload. To reach this
            // one, the caller passes a language, ELanguage.None included, before the keys.
            if (fieldsToTranslate.Length == 0) return new string[0];

            if (language == ELanguage.None) language = Language.CurrentLanguage;

            if (_dicLibraries.TryGetValue(translationClass, out var library) 
            && library.TryToGetDictionary(language, out var dictionary))
                return dictionary.GetTranslation(fieldsToTranslate);

            // This fallback array holds nulls, not empty strings, unlike a missing key inside a
            // dictionary that was found.
            return new string[fieldsToTranslate.Length];
        }

        /// <summary>
        /// Получить словарь с локализованными строками по ключам
        /// </summary>
        /// <param name="translationClass">Класс локализации</param>
        /// <param name="language">Язык перевода</param>
        /// <param name="fieldsToTranslate">Массив ключей перевода</param>
        /// <returns></returns>
        public static Dictionary<string, string> TranslateDic(string translationClass, ELanguage language = ELanguage.None, params string[] fieldsToTranslate)
        {
            if (fieldsToTranslate == null || fieldsToTranslate.Length == 0) return new Dictionary<string, string>();

            if (language == ELanguage.None) language = Language.CurrentLanguage;

            if (_dicLibraries.TryGetValue(translationClass, out var library) 
            && library.TryToGetDictionary(language, out var dictionary))
                return dictionary.GetTranslationDic(fieldsToTranslate);

            // Each call returns a fresh empty dictionary, so callers may modify it without
            // affecting other calls.
            return new Dictionary<string, string>();
        }

        #endregion
    }
}
