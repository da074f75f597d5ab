/*
 * Keeps the Russian and English wording of user messages in one key-to-text dictionary. These
 * cover empty or oversized search results, missing issues and chart data, session expiry, dialog
 * captions, load failures, calculation limits, the log folder notice and authorization outcomes.
 * FillRussian and FillEnglish write the same 22 keys through the indexer, so whichever runs last
 * sets the language of every entry.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public sealed class Notifications
    {
        /// <summary>
        /// Empty until a fill method runs; keys are matched exactly and case-sensitively.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        public Notifications()
        {
        }

        /// <summary>
        /// Writes the Russian messages. Each assignment adds or replaces, so calling it after
        /// FillEnglish fully switches the table to Russian.
        /// </summary>
        private void FillRussian()
        {
            _translation["no_matches"] = "По вашему запросу ничего не найдено.";
            // The 2500 threshold is written into the text itself, matching the row limits quoted
            // in the ribbon supertips; changing the limit means editing both languages.
            _translation["too_many_records"] = "Найдено более 2500 записей, пожалуйста, уточните запрос.";
            _translation["emission_not_found"] = "Бумага не найдена в базе Galnerel.";
            _translation["no_chart_data"] = "Нет данных для построения графика.";
            _translation["session_expired"] = "Время сессии истекло из-за бездействия. Требуется повторная авторизация.";
            _translation["warning_caption"] = "Предупреждение";
            _translation["error_caption"] = "Ошибка";
            _translation["error_message_template_open"] = "Не удалось загрузить шаблон";
            _translation["form_load_subregions_select_error"] = "Не удалось получить список регионов";
            _translation["form_load_countries_select_error"] = "Не удалось получить список стран";
            _translation["error_load_trading_ground"] = "Не удалось получить список торговых площадок";
            _translation["message_index_search_not_found"] = "Не найдены индексы по запросу";
            // The escaped double quotes put the calculation target in quotation marks inside the
            // message; the maturity and put/call messages each point the user to the other
            // calculation.
            _translation["error_to_maturity_eff"] = "Расчет параметров \"к погашению\" невозможен. Попробуйте рассчитать параметры от доходности к оферте.";
            _translation["error_to_offert_eff"] = "Расчет параметров \"к оферте\" невозможен. Попробуйте рассчитать параметры от доходности к погашению.";
            // {0} is a composite-format placeholder: the text is meant to go through string.Format
            // with the log folder path as the argument, and without that call the braces appear
            // literally.
            _translation["error_logs_folder_path"] = "Для корректной работы надстройки необходимо создать папку для логов по указанному пути: \"{0}\"";
            _translation["warning_incorrect_date"] = "Некорректная дата";
            _translation["authorization_success"] = "Авторизация успешно пройдена.";
            _translation["authorization_error_free_subscriber"] = "Данный функционал доступен только платным подписчикам.";
            _translation["authorization_error_bad_code"] = "Введеный код не корректен.";
            _translation["authorization_error_empty_hash"] = "Не удалось получить hash-код вашего устройства.";
            // Environment.NewLine, a carriage return and line feed on Windows, splits the message
            // into two lines. Because it is read at run time, the value is built when the method
            // runs rather than being a constant.
            _translation["authorization_error_credentials"] = "Авторизация не удалась." + Environment.NewLine + "Пожалуйста, проверьте ваш логин и пароль.";
            _translation["authorization_error_unknown"] = "Авторизация не удалась." + Environment.NewLine + "Неизвестная ошибка.";
        }

        /// <summary>
        /// Writes the English messages under the same keys as FillRussian, so it fully replaces a
        /// Russian table.
        /// </summary>
        private void FillEnglish()
        {
            _translation["no_matches"] = "No matches were found for your query.";
            _translation["too_many_records"] = "More than 2,500 records have been found, please specify your query.";
            _translation["emission_not_found"] = "There is no issue with the same identifier.";
            _translation["no_chart_data"] = "No data to create a chart.";
            _translation["session_expired"] = "The session has expired due to inactivity. Re-authorization is required.";
            _translation["warning_caption"] = "Warning";
            _translation["error_caption"] = "Error";
            _translation["error_message_template_open"] = "Failed to load the template";
            _translation["form_load_subregions_select_error"] = "No region list received";
            _translation["form_load_countries_select_error"] = "No country list received";
            _translation["error_load_trading_ground"] = "No trading floor list received";
            _translation["message_index_search_not_found"] = "There is no index for your query";
            _translation["error_to_maturity_eff"] = "The calculation of the parameters to \"YTM\" is not possible. Try to calculate to the put/call option.";
            // Listed before error_to_offert_eff here, unlike the Russian order; the dictionary is
            // keyed, so the order of assignments has no effect.
            _translation["error_logs_folder_path"] = "For the add-in to work correctly, it is necessary to create folder in \"{0}\"";
            _translation["error_to_offert_eff"] = "The calculation of the parameters \"To put/call option\" is not possible. Try to calculate to YTM.";
            _translation["warning_incorrect_date"] = "Incorrect date";
            _translation["authorization_success"] = "Authorization is successful.";
            _translation["authorization_error_free_subscriber"] = "This service is available for paid subscribers only.";
            _translation["authorization_error_bad_code"] = "The entered code is incorrect.";
            _translation["authorization_error_empty_hash"] = "The device hash-code is not received.";
            _translation["authorization_error_credentials"] = "Authorization is failed." + Environment.NewLine + "Please, check your login and password.";
            _translation["authorization_error_unknown"] = "Authorization is failed." + Environment.NewLine + "Unknown error.";
        }
    }
}
