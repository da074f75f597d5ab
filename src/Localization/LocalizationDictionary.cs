/*
 * Holds one language's translations for one translation class and answers lookups by key. No
 * lookup throws on a missing key; each falls back instead. A single key yields an empty string, an
 * array of keys yields an array of the same length, and a key list yields a dictionary with one
 * entry per key.
 */
using System;
using System.Collections.Generic;

// ReSharper disable InconsistentNaming

namespace ZenteVex.Localization
{
    /// <summary>
    /// Словарь перевода фразы
    /// </summary>
    public class LocalizationDictionary : MarshalByRefObject
    {
        /// <summary>
        /// Supplied by the caller and stored by reference, not copied. It may be null, and every
        /// lookup checks for that.
        /// </summary>
        private readonly Dictionary<string, string> _dicTranslations;

        /// <summary>
        /// Имя класса
        /// </summary>
        public string ClassName { get; protected set; }

        /// <summary>
        /// Язык перевода
        /// </summary>
        public ELanguage Language { get; protected set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="className">Класс</param>
        /// <param name="language">Язык перевода</param>
        /// <param name="dicTranslations">Словарь перевода строк</param>
        public LocalizationDictionary(string className, ELanguage language, Dictionary<string, string> dicTranslations)
        {
            ClassName = className;
            Language = language;
            _dicTranslations = dicTranslations;
        }

        /// <summary>
        /// Получить перевод по ключу
        /// </summary>
        /// <param name="fieldToTranslate"></param>
        /// <returns></returns>
        public string GetTranslation(string fieldToTranslate)
        {
            return _dicTranslations != null && _dicTranslations.TryGetValue(fieldToTranslate, out var translation)
                ? translation
                : string.Empty;
        }

        /// <summary>
        /// Получить перевод по ключу(ам)
        /// </summary>
        /// <param name="fieldsToTranslate">Массив ключей</param>
        /// <returns></returns>
        public string[] GetTranslation(params string[] fieldsToTranslate)
        {
            var resArray = new string[fieldsToTranslate.Length];
            if (fieldsToTranslate.Length > 0 && _dicTranslations != null)
                for (int i = 0; i < fieldsToTranslate.Length; i++)
                {
                    var key = fieldsToTranslate[i];
                    // A missing key gives an empty string, but if the dictionary itself is null
                    // the loop is skipped and every slot stays null. For keys a and b with only a
                    // known, the result is the text of a followed by an empty string.
                    resArray[i] = _dicTranslations.TryGetValue(key, out var translation) ? translation : string.Empty;
                }
            return resArray;
        }

        /// <summary>
        /// Получить словарь переводов по ключам
        /// </summary>
        /// <param name="fieldsToTranslate">Массив ключей</param>
        /// <returns></returns>
        public Dictionary<string, string> GetTranslationDic(params string[] fieldsToTranslate)
        {
            var resDictionary = new Dictionary<string, string>();
            // A null or empty key list, or a null dictionary, returns an empty dictionary rather
            // than one filled with keys.
            if (fieldsToTranslate != null && fieldsToTranslate.Length > 0 && _dicTranslations != null)
                for (int i = 0; i < fieldsToTranslate.Length; i++)
                {
                    var key = fieldsToTranslate[i];
                    // Add throws ArgumentException if the same key appears twice in
                    // fieldsToTranslate.
                    resDictionary.Add(key, _dicTranslations.TryGetValue(key, out var translation) ? translation : string.Empty);
                }
            return resDictionary;
        }
    }
}
