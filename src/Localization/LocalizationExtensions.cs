/*
 * Maps each supported language to its ISO code, display name, date format, input mask, site
 * links and the version-info parameter name. Every method handles only Russian and English and throws ArgumentException for any other
 * value, ELanguage.None included, so callers must resolve None to a real language first. The links
 * are built from each language's base address in General.
 */
using System;
using ZenteVex.Settings;

namespace ZenteVex.Localization
{
    public static class LocalizationExtensions
    {
        /// <summary>
        /// Определить ISO-код языка
        /// </summary>
        /// <param name="language">Enum значение</param>
        public static string ToISO(this ELanguage language)
        {
            switch (language)
            {
                case ELanguage.Russian:
                    // Three-letter codes, which Language compares with
                    // CultureInfo.ThreeLetterISOLanguageName to pick the startup language.
                    return "rus";
                case ELanguage.English:
                    return "eng";
                default:
                    throw new ArgumentException($@"Неизвестный тип {language.GetType().FullName}: ""{language}""");               
            }
        }

        /// <summary>
        /// Определить язык, установленный пользователем
        /// </summary>
        /// <param name="language">Enum значение</param>
        public static string ToInternalized(this ELanguage language)
        {
            switch (language)
            {
                // Each language's name written in that language, so it reads correctly whichever
                // language is active.
                case ELanguage.Russian:
                    return "Русский";
                case ELanguage.English:
                    return "English";
                default:
                    throw new ArgumentException($@"Неизвестный тип {language.GetType().FullName}: ""{language}""");
            }
        }

        /// <summary>
        /// Определить формат дат для текущего языка
        /// </summary>
        /// <param name="language">Enum значение</param>
        public static string ToDateFormat(this ELanguage language)
        {
            switch (language)
            {
                case ELanguage.Russian:
                    // Russian puts the day first with dots, English puts the month first with
                    // slashes; both formats are ten characters long.
                    return "dd.MM.yyyy";
                case ELanguage.English:
                    return "MM/dd/yyyy";
                default:
                    throw new ArgumentException($@"Неизвестный тип {language.GetType().FullName}: ""{language}""");
            }
        }

        /// <summary>
        /// Определить маску даты для текущего языка
        /// </summary>
        /// <param name="language">Enum значение</param>
        public static string ToDateMask(this ELanguage language)
        {
            switch (language)
            {
                case ELanguage.Russian:
                    // Lines up with ToDateFormat position for position: each 0 holds one digit of
                    // dd, MM or yyyy, and the separators match.
                    return "00.00.0000";
                case ELanguage.English:
                    return "00/00/0000";
                default:
                    throw new ArgumentException($@"Неизвестный тип {language.GetType().FullName}: ""{language}""");
            }
        }

        /// <summary>
        /// Клиентская часть
        /// </summary>
        /// <param name="language">Enum значение</param>
        public static string ToAddInUri(this ELanguage language)
        {
            switch (language)
            {
                case ELanguage.Russian:
                    // Uri resolution replaces the last path segment of the base unless that path
                    // ends with a slash. A base path of /x/ gives /x/addin/, but /x gives /addin/.
                    return new Uri(General.UriGalnerelRU, "addin/").AbsoluteUri;
                case ELanguage.English:
                    return new Uri(General.UriGalnerelEN, "addin/").AbsoluteUri;
                default:
                    throw new ArgumentException($@"Неизвестный тип {language.GetType().FullName}: ""{language}""");
            }
        }

        /// <summary>
        /// Страничка эмиссии
        /// </summary>
        /// <param name="language">Enum значение</param>
        public static string ToEmissionUri(this ELanguage language, string emissionId)
        {
            switch (language)
            {
                case ELanguage.Russian:
                    // emissionId is appended as given, so 123 yields the base path plus
                    // emissions/issue/123. A null id leaves the path ending in issue/.
                    return new Uri(General.UriGalnerelRU, "emissions/issue/" + emissionId).AbsoluteUri;
                case ELanguage.English:
                    return new Uri(General.UriGalnerelEN, "emissions/issue/" + emissionId).AbsoluteUri;
                default:
                    throw new ArgumentException($@"Неизвестный тип {language.GetType().FullName}: ""{language}""");
            }
        }

        /// <summary>
        /// Имя параметра ссылки на последнюю версию
        /// </summary>
        /// <param name="language">Enum значение</param>
        public static string ToLastVersionInfoParamName(this ELanguage language)
        {
            switch (language)
            {
                case ELanguage.Russian:
                    return "url_rus";
                case ELanguage.English:
                    return "url_eng";
                default:
                    throw new ArgumentException($@"Неизвестный тип {language.GetType().FullName}: ""{language}""");
            }
        }
    }
}
