/*
 * Holds the about dialog's text in Russian and English. It covers the product description, version
 * and datapoint labels, captions for the send-log, open-log-folder and check-updates buttons, and
 * the message shown for each log outcome. Both fill methods write the same keys into one
 * dictionary through the indexer, so the method called last decides the language. The class is
 * sealed and cannot be derived from.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public sealed class About
    {
        /// <summary>
        /// Starts empty with each instance and is filled by the two methods below.
        /// </summary>
        Dictionary<string, string> _translation = new Dictionary<string, string>();
        /// <summary>
        /// Writes the Russian text, replacing any existing value for each key.
        /// </summary>
        private void FillRussian()
        {
            // для формы

            _translation["form_title"] = "О программе";
            _translation["form_description"] = "Надстройка Galnerel для Microsoft Excel";
            _translation["form_version"] = "Версия:";
            _translation["form_datapoints"] = "Датапоинты:";
            // Environment.NewLine splits the text into two lines. On Windows it is a carriage
            // return followed by a line feed.
            _translation["form_datapoints_info"] = "Накопленное количество датапоинтов за текущий месяц." + Environment.NewLine + "Обновляется 1 раз в сутки.";
            _translation["form_guide"] = "Руководство пользователя";
            _translation["form_copyrighted"]= "© Galnerel Ltd. 2026";
            _translation["form_copyrighted_text"] = "Все права защищены.";
            _translation["form_url"] = "Galnerel.example";

            // Captions for the three log and update buttons. Each has a matching key in
            // FillEnglish.
            _translation["form_button_send_log"] = "Отправить лог на почту";
            _translation["form_button_open_log_folder"] = "Открыть папку с логом";
            _translation["form_button_check_updates"] = "Проверить обновления";

            _translation["form_log_message_not_found_file"] = "Не удалось найти файл с логом";
            // Several messages end with a phrase that leads into a folder location. send_error has
            // no trailing space after it, while error and auth_error do, so text appended directly
            // to them reads differently.
            _translation["form_log_message_open_folder_error"] = "Не удалось открыть папку с логом." + Environment.NewLine + "Пожалуйста, попробуйте найти директорию";
            _translation["form_log_message_send_error"] = "Не удалось отправить лог." + Environment.NewLine + "Пожалуйста, пришлите его на адрес help@Galnerel.example." + Environment.NewLine + "Файл расположен в директории";
            // The success message is the only log message without a line break.
            _translation["form_log_message_success"] = "Файл успешно отправлен";
            _translation["form_log_message_error"] = "Файл не отправлен." + Environment.NewLine + "Пожалуйста, пришлите его на адрес help@Galnerel.example." + Environment.NewLine + "Файл расположен в директории ";
            _translation["form_log_message_auth_error"] = "Вы не авторизованы." + Environment.NewLine + "Пожалуйста, пришлите log файл на адрес help@Galnerel.example." + Environment.NewLine + "Файл расположен в директории ";
        }

        /// <summary>
        /// Writes the English text for the same keys, so calling it last leaves every entry in
        /// English.
        /// </summary>
        private void FillEnglish()
        {
            // form

            _translation["form_title"] = "About";
            _translation["form_description"] = "ZenteVex for Microsoft Excel";
            _translation["form_version"] = "Version:";
            _translation["form_datapoints"] = "Datapoints:";
            _translation["form_datapoints_info"] = "Accumulated number of datapoints for the current month." + Environment.NewLine + "Updated once a day.";
            _translation["form_guide"] = "User's guide";
            _translation["form_copyrighted"] = "© Galnerel Ltd. 2026";
            _translation["form_copyrighted_text"] = "All rights reserved.";
            // form_url holds a different value in each language.
            _translation["form_url"] = "Galnerel-global.example";

            _translation["form_button_send_log"] = "Send log to email";
            _translation["form_button_open_log_folder"] = "Open log folder";
            _translation["form_button_check_updates"] = "Check updates";

            _translation["form_log_message_not_found_file"] = "Could not find log file";
            _translation["form_log_message_open_folder_error"] = "Failed to open log folder." + Environment.NewLine + "Please try to find the directory";
            // As in Russian, send_error ends without a trailing space, unlike the two error
            // messages below.
            _translation["form_log_message_send_error"] = "Failed to send log." + Environment.NewLine + "Please send it to the following email: help@Galnerel.example." + Environment.NewLine + "The file is stored in";
            _translation["form_log_message_success"] = "The file is sent successfully";
            _translation["form_log_message_error"] = "The file is not sent." + Environment.NewLine + "Please send it to the following email: help@Galnerel.example." + Environment.NewLine + "The file is stored in ";
            _translation["form_log_message_auth_error"] = "You are not an authorized user." + Environment.NewLine + "Please send the log to the following email: help@Galnerel.example." + Environment.NewLine + "The file is stored in ";

        }
    }
}
