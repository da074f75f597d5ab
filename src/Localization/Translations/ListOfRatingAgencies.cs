/*
 * Holds the title and column headings for the list of rating agencies and their scales, in Russian
 * or English, under one set of keys. Both fill methods write the same six keys through the
 * indexer, so a later fill replaces every earlier value instead of adding to it.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class ListOfRatingAgencies
    {
        public ListOfRatingAgencies()
        {
        }

        private void FillRussian()
        {
            _translation["support"] = "поддержка:";
            _translation["title"] = "Список рейтинговых агентств и шкал";
            _translation["field_name_of_agency"] = "Название рейтингового агентства";
            _translation["field_id_of_agency"] = "ID рейтингового агентства";
            _translation["field_name_of_scale"] = "Название рейтинговой шкалы";
            _translation["field_id_of_scale"] = "ID рейтинговой шкалы";
        }

        private void FillEnglish()
        {
            _translation["support"] = "support:";
            _translation["title"] = "Rating agencies and scales";
            _translation["field_name_of_agency"] = "Rating Agency";
            _translation["field_id_of_agency"] = "Rating Agency ID";
            _translation["field_name_of_scale"] = "Rating Scale";
            _translation["field_id_of_scale"] = "Rating Scale ID";
        }

        /// <summary>
        /// Per-instance table, empty until a fill method runs.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
