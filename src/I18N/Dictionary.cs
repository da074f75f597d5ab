/*
 * Loads and serves UI translation strings. LoadTranslations runs once. It finds every type in the
 * Translations sub-namespace, calls its Fill method for each language and stores a copy of each
 * language's strings in a static three-level map: class name, then language, then key. Instances
 * are bound to one translation class and look strings up in that shared map. Missing keys, or an
 * unknown class, give an empty string. LoadTranslations must run before any instance is created
 * with a class name, because the map is created only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZenteVex.I18N.Translations;
using ZenteVex.Settings;

namespace ZenteVex.I18N
{
    public class Dictionary : MarshalByRefObject
    {
        private const string TranslationNamespace = "Translations";

        private static bool _initialize;

        /// <summary>
        /// Maps a translation class's short type name to its per-language key/value tables.
        /// </summary>
        private static Dictionary<string, Dictionary<ELanguage, Dictionary<string, string>>> _translations;

        /// <summary>
        /// An empty value means the instance is not bound to a class, and its single-class lookups
        /// return empty results.
        /// </summary>
        private readonly string _defaultTranslationClass = "";

        public Dictionary(string translationClass = "")
        {
            if (!(string.IsNullOrEmpty(translationClass) || !_translations.ContainsKey(translationClass)))
                _defaultTranslationClass = translationClass;
        }

        /// <summary>
        /// The _initialize flag makes every later call a no-op, so translations are read only once
        /// per process.
        /// </summary>
        public static void LoadTranslations()
        {
            if (_initialize)
                return;

            Logger.Instance.Debug("Загружаем переводы", "Load Translations");

            _translations = new Dictionary<string, Dictionary<ELanguage, Dictionary<string, string>>>();

            // This resolves to ZenteVex.I18N.Translations; every type in that namespace is treated
            // as a translation class and must have a public parameterless constructor.
            var fullTranslationNamespace = typeof(Dictionary).Namespace + "." + TranslationNamespace;

            var allTranslationClasses = Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.Namespace == fullTranslationNamespace).ToList();

            foreach (var translationClass in allTranslationClasses)
            {
                var allTranslation = new Dictionary<ELanguage, Dictionary<string, string>>();

                var translationInstance =
                    Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(translationClass.FullName));

                // Инициализация переводов всех языков в класс
                foreach (var language in Language.ListLanguages)
                {
                    // Calls a private instance method named Fill plus the enum member name, such
                    // as FillRussian; if a class lacks that method, GetMethod returns null and the
                    // Invoke call throws.
                    translationClass.GetMethod("Fill" + language, BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(translationInstance, null);
                    var translation =
                        translationClass.GetField("_translation", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (translation != null)
                    {
                        // The same instance and the same _translation dictionary are reused for
                        // every language, so the strings are copied before the next Fill
                        // overwrites them.
                        var curLangTranslation =
                            new Dictionary<string, string>((Dictionary<string, string>) translation.GetValue(
                                translationInstance));
                        allTranslation.Add(language, curLangTranslation);
                    }
                }

                // Keys are short type names, such as AddInUpdate; two classes with the same name
                // would make Add throw.
                _translations.Add(translationClass.Name, allTranslation);
            }

            _initialize = true;
        }

        /// <summary>
        ///     Получение переводов по текущему языку <see cref="Language.CurrentLanguage" />
        /// </summary>
        /// <param name="fieldToTranslate">Ключ перевода</param>
        /// <param name="language">Требуемый язык</param>
        public string GetTranslation(string fieldToTranslate, ELanguage language = default(ELanguage))
        {
            if (_defaultTranslationClass != string.Empty && _translations.ContainsKey(_defaultTranslationClass))
                return GetTranslation(_defaultTranslationClass, fieldToTranslate, language);

            return string.Empty;
        }

        /// <summary>
        ///     Получение переводов по текущему языку <see cref="Language.CurrentLanguage" />
        /// </summary>
        /// <param name="fieldsToTranslate">Ключи переводов</param>
        /// <param name="language">Требуемый язык</param>
        public List<string> GetTranslation(ELanguage language = default(ELanguage),
            params string[] fieldsToTranslate)
        {
            // An empty or null key list, or an unbound instance, gives an empty list instead of a
            // list of empty strings.
            if (_defaultTranslationClass != string.Empty && _translations.ContainsKey(_defaultTranslationClass) &&
                fieldsToTranslate != null && fieldsToTranslate.Length > 0)
                return fieldsToTranslate.Select(c => GetTranslation(_defaultTranslationClass, c, language)).ToList();

            return new List<string>();
        }

        /// <summary>
        ///     Получение перевода
        /// </summary>
        /// <param name="translationClass">Назване класса с переводами</param>
        /// <param name="fieldToTranslate">Ключ перевода</param>
        /// <param name="language">Требуемый язык</param>
        public string GetTranslation(string translationClass, string fieldToTranslate, ELanguage language = default(ELanguage))
        {
            // The enum's zero value serves as the "not given" marker, so that value cannot be
            // asked for explicitly; it is always replaced by the current language.
            if (language == default(ELanguage))
                language = Language.CurrentLanguage;

            // The class check runs before the inner indexers; a class that was loaded without
            // tables for the requested language makes the language indexer throw
            // KeyNotFoundException.
            if (_translations.ContainsKey(translationClass) &&
                _translations[translationClass][language].ContainsKey(fieldToTranslate))
                return _translations[translationClass][language][fieldToTranslate];
            return string.Empty;
        }
    }
}
