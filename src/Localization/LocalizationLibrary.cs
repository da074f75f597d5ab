/*
 * Builds every language's translation table for one class by reflection and hands them out by
 * language. The constructor creates the translation class. For each language it calls that class's
 * private Fill method, then snapshots the private _translation field into a
 * LocalizationDictionary. Lookups scan the resulting list, and the first dictionary with a
 * matching language wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

// ReSharper disable InconsistentNaming

namespace ZenteVex.Localization
{
    /// <summary>
    /// Справочник локализации одного класса
    /// </summary>
    public class LocalizationLibrary : MarshalByRefObject
    {
        /// <summary>
        /// Класс с локализацией, к которому относится данный экземпляр в справочнике
        /// </summary>
        public string ClassName { get; protected set; }

        /// <summary>
        /// Словари локализации на все языки, доступные в программе
        /// </summary>
        public List<LocalizationDictionary> _listDictionaries;

        /// <summary>
        /// Конструктор
        /// </summary>
        public LocalizationLibrary(string className, string classFullName)
        {
            ClassName = className;
            _listDictionaries = new List<LocalizationDictionary>();

            // Инстанцируем класс с переводами
            var translationClassType = Assembly.GetExecutingAssembly().GetType(classFullName);

            // Needs a parameterless constructor on the translation class.
            var instance = Activator.CreateInstance(translationClassType);

            // Поочередно вызовем методы-заполнения по всем языкам и считаем значения из полей-словарей перевода
            foreach (var language in Language.ListLanguages)
            {
                // The method name is built from the enum name, so Russian gives FillRussian. A
                // missing method leaves methodInfo null, and the Invoke call then throws.
                var methodName = "Fill" + language;
                var methodInfo = translationClassType.GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
                methodInfo.Invoke(instance, null);

                var fieldInfo = translationClassType.GetField("_translation", BindingFlags.Instance | BindingFlags.NonPublic);
                if (fieldInfo == null)
                    continue;

                //Требуется получить clone, т.к. в поле-словарь объекта translation будут записываться новые значения на разных языках
                var dicTranslationClone = new Dictionary<string, string>((Dictionary<string, string>)fieldInfo.GetValue(instance));
                _listDictionaries.Add(new LocalizationDictionary(ClassName, language, dicTranslationClone));
            }
        }

        /// <summary>
        /// Получить локализованный словарь определенного языка. По умолчанию CurrentLanguage
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public LocalizationDictionary GetDictionary(ELanguage language = ELanguage.None)
        {
            // ELanguage.None stands for Language.CurrentLanguage, read at call time.
            return _listDictionaries.FirstOrDefault(c => c.Language == (language == ELanguage.None ? Language.CurrentLanguage : language));
        }

        /// <summary>
        /// Попытка получить локализованный словарь определенного языка.
        /// </summary>
        public bool TryToGetDictionary(ELanguage language, out LocalizationDictionary dic)
        {
            // None is matched literally here; it is not replaced by the current language.
            dic = _listDictionaries.FirstOrDefault(c => c.Language == language);

            return dic != null;
        }
    }
}
