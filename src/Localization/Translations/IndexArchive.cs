/*
 * Holds the index-archive form's text in Russian and English: search and period labels, a group
 * checkbox, two buttons, a minimum-length message and table headings. Both methods write the same
 * keys into one dictionary, so the method called last decides the language of every entry.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class IndexArchive
    {

        Dictionary<string, string> _translation = new Dictionary<string, string>();
        private void FillRussian()
        {

            _translation["form_title"] = "Архивные значения по индексу";
            _translation["form_label_index_search"] = "Введите наименование:";
            _translation["form_label_period"] = "Период:";
            _translation["form_check_box_all_group"] = "Данные по всем индексам группы";
            _translation["form_button_find_index"] = "Поиск";
            _translation["form_button_get_data"] = "Получить данные";
            // The minimum length is written into the text: as a word in Russian and as the digit 3
            // in English. Changing the limit means editing both.
            _translation["message_index_search_minimum_length"] = "Введите не менее трех символов";
            _translation["support"] = "поддержка:";
            _translation["index"] = "Индекс:";
            _translation["period"] = "Период:";
            _translation["date"] = "Дата";
            _translation["value"] = "Значение";
            _translation["indices"] = "Индексы:";
        }

        /// <summary>
        /// Writes the English text over the same keys, replacing any Russian values.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Archive index values";
            _translation["form_label_index_search"] = "Type index name:";
            _translation["form_label_period"] = "Period:";
            _translation["form_check_box_all_group"] = "Аll group indices";
            _translation["form_button_find_index"] = "Search";
            _translation["form_button_get_data"] = "Get the data";
            _translation["message_index_search_minimum_length"] = "Insert 3 and more symbols";
            _translation["support"] = "support:";
            _translation["index"] = "Index:";
            _translation["period"] = "Period:";
            _translation["date"] = "Date";
            _translation["value"] = "Value";
            _translation["indices"] = "Indices:";
        }
    }
}
