/*
 * Holds Russian and English headers for a table of trading venues: id, short and full name,
 * country, MIC and acronym. Both fill methods write the same keys into one dictionary, so the last
 * one run sets the language.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class ListOfTradingGrounds
    {
        private void FillRussian()
        {
            _translation["support"] = "поддержка:";

            _translation["title"] = "Список торговых площадок";

            _translation["field_id"] = "Id торговой площадки";
            _translation["field_name"] = "Название торговой площадки";
            _translation["field_name_full"] = "Полное название торговой площадки";
            _translation["field_country_name"] = "Страна торговой площадки";
            _translation["field_mic"] = "MIC";
            _translation["field_acronym"] = "Acronym";
        }

        private void FillEnglish()
        {
            _translation["support"] = "support:";

            _translation["title"] = "Trading grounds";

            _translation["field_id"] = "Trading ground id";
            _translation["field_name"] = "Trading ground name";
            _translation["field_name_full"] = "Trading ground full name";
            _translation["field_country_name"] = "Country of trading ground";
            _translation["field_mic"] = "MIC";
            _translation["field_acronym"] = "Acronym";
        }

        /// <summary>
        /// Keys are compared case-sensitively. field_mic and field_acronym hold the same text in
        /// both languages.
        /// </summary>
        Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
