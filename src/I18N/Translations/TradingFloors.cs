/*
 * Holds Russian and English label texts for a trading-floor listing, each language filled into a
 * private key-to-text map by its own method. Both methods write the same eight keys, so running
 * one after the other overwrites the earlier texts rather than adding entries.
 */
using ZenteVex.User;
using System.Collections.Generic;

namespace ZenteVex.I18N.Translations
{
    public class TradingFloors : Dictionary
    {
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        /// <summary>
        /// Passes an empty string to the base constructor; the private map stays empty until a fill
        /// method runs.
        /// </summary>
        public TradingFloors() : base("")
        {
        }

        private void FillRussian()
        {
            _translation["support"] = "поддержка:";

            _translation["title"] = "Список торговых площадок";
            _translation["tf_name"] = "Название торговой площадки";
            _translation["tf_name_full"] = "Полное название торговой площадки";
            _translation["tf_country_name"] = "Страна торговой площадки";
            // MIC and Acronym keep the English terms in the Russian set as well.
            _translation["tf_mic"] = "MIC";
            _translation["tf_acronym"] = "Acronym";
            _translation["tf_id"] = "Id торговой площадки";
        }

        private void FillEnglish()
        {
            _translation["support"] = "support:";

            _translation["title"] = "Trading grounds";
            _translation["tf_name"] = "Trading ground name";
            _translation["tf_name_full"] = "Trading ground full name";
            _translation["tf_country_name"] = "Country of trading ground";
            _translation["tf_mic"] = "MIC";
            _translation["tf_acronym"] = "Acronym";
            _translation["tf_id"] = "Trading ground id";
        }
    }
}
