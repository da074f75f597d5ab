/*
 * Labels for the saved-query picker form in Russian and English, stored under six keys that both
 * fill methods write, so calling one after the other leaves only the second language.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public sealed class Main
    {
        public Main()
        {
        }

        private void FillRussian()
        {
            // These six keys and texts are the same as the first six in SavedQuery; the two tables
            // are separate dictionaries, so editing one does not change the other.
            _translation["form_title"] = "Сохраненные запросы";
            _translation["form_saved_query"] = "Выберите сохраненный запрос:";
            _translation["form_button"] = "Получить данные";
            _translation["form_load_select_error"] = "Не удалось получить список сохраненных запросов";
            _translation["support"] = "поддержка:";
            _translation["saved_search_query"] = "Сохраненный запрос:";
        }


        private void FillEnglish()
        {
            _translation["form_title"] = "Saved queries";
            _translation["form_saved_query"] = "Choose saved search query:";
            _translation["form_button"] = "Get the data";
            _translation["form_load_select_error"] = "No saved query list received";
            _translation["support"] = "support:";
            _translation["saved_search_query"] = "Saved search query:";
        }

        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
