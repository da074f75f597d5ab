/*
 * Turns each supported language into the strings the add-in needs: a three-letter ISO code, its
 * native display name, a date format and its matching input mask, site links and a parameter name.
 * Each method handles Russian and English and throws ArgumentException for any other enum value.
 */
using System;
using ZenteVex.Settings;

namespace ZenteVex.I18N
{
    public static class I18NExtensions
    {
        /// <summary>
        /// The codes match CultureInfo.ThreeLetterISOLanguageName, which lets Language compare them
        /// with the system UI culture.
        /// </summary>
        public static string ToISO(this ELanguage eLanguage)
        {
            switch (eLanguage)
            {
                case ELanguage.Russian:
                    return "rus";
                case ELanguage.English:
                    return "eng";
                default:
                    throw new ArgumentException(string.Format("Неизвестный тип {0}: \"{1}\"",
                        typeof(ELanguage).FullName, eLanguage));
            }
        }

        public static string ToInternalized(this ELanguage eLanguage)
        {
            switch (eLanguage)
            {
                case ELanguage.Russian:
                    return "Русский";
                case ELanguage.English:
                    return "English";
                default:
                    throw new ArgumentException(string.Format("Неизвестный тип {0}: \"{1}\"",
                        typeof(ELanguage).FullName, eLanguage));
            }
        }

        /// <summary>
        /// Russian puts the day first with dots, and English puts the month first with slashes;
        /// both formats are 10 characters long, matching the masks below.
        /// </summary>
        public static string ToDateFormat(this ELanguage eLanguage)
        {
            switch (eLanguage)
            {
                case ELanguage.Russian:
                    return "dd.MM.yyyy";
                case ELanguage.English:
                    return "MM/dd/yyyy";
                default:
                    throw new ArgumentException(string.Format("Неизвестный тип {0}: \"{1}\"",
                        typeof(ELanguage).FullName, eLanguage));
            }
        }

        /// <summary>
        /// In a Windows Forms mask, each 0 is a required digit, giving the 2-2-4 digit layout of
        /// the format above.
        /// </summary>
        public static string ToDateMask(this ELanguage eLanguage)
        {
            switch (eLanguage)
            {
                case ELanguage.Russian:
                    return "00.00.0000";
                case ELanguage.English:
                    return "00/00/0000";
                default:
                    throw new ArgumentException(string.Format("Неизвестный тип {0}: \"{1}\"",
                        typeof(ELanguage).FullName, eLanguage));
            }
        }

        /// <summary>
        /// Builds the link with Uri(base, relative), so the result depends on the site base URI
        /// ending in a slash; without one, its last path segment would be replaced by "addin/".
        /// </summary>
        public static string ToAddInUri(this ELanguage eLanguage)
        {
            switch (eLanguage)
            {
                case ELanguage.Russian:
                    return new Uri(General.UriGalnerelRU, "addin/").AbsoluteUri;
                case ELanguage.English:
                    return new Uri(General.UriGalnerelEN, "addin/").AbsoluteUri;
                default:
                    throw new ArgumentException(string.Format("Неизвестный тип {0}: \"{1}\"",
                        typeof(ELanguage).FullName, eLanguage));
            }
        }

        /// <summary>
        /// The id is appended without escaping; a null id gives the bare "emissions/issue/" path.
        /// </summary>
        public static string ToEmissionUri(this ELanguage eLanguage, string emissionId)
        {
            switch (eLanguage)
            {
                case ELanguage.Russian:
                    return new Uri(General.UriGalnerelRU, "emissions/issue/" + emissionId).AbsoluteUri;
                case ELanguage.English:
                    return new Uri(General.UriGalnerelEN, "emissions/issue/" + emissionId).AbsoluteUri;
                default:
                    throw new ArgumentException(string.Format("Неизвестный тип {0}: \"{1}\"",
                        typeof(ELanguage).FullName, eLanguage));
            }
        }

        public static string ToLastVersionInfoParamName(this ELanguage eLanguage)
        {
            switch (eLanguage)
            {
                case ELanguage.Russian:
                    return "url_rus";
                case ELanguage.English:
                    return "url_eng";
                default:
                    throw new ArgumentException(string.Format("Неизвестный тип {0}: \"{1}\"",
                        typeof(ELanguage).FullName, eLanguage));
            }
        }
    }
}
