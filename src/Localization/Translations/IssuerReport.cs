/*
 * Holds the Russian and English labels for the issuer financial report form and its output sheet
 * in one string-keyed dictionary. Each fill method writes the same keys through the indexer, which
 * adds a missing key or replaces an existing one, so the method that runs last decides the
 * language of every key. The report_ keys hold no text of their own but copies of the form_report_
 * values, so each fill method must set the form_report_ entries before it reaches those lines.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class IssuerReport
    {
        /// <summary>
        /// The dictionary starts empty from its field initializer, so every lookup throws
        /// KeyNotFoundException until a fill method has run.
        /// </summary>
        public IssuerReport()
        {
        }

        private void FillRussian()
        {
            _translation["form_title"] = "Финансовая отчетность организаций по РСБУ и МСФО";
            _translation["form_issuer"] = "Организация:";
            _translation["form_issuer_by_name"] = "По наименованию, ИНН, ОГРН, LEI";
            _translation["form_issuer_by_code"] = "По ценной бумаге (ISIN, CUSIP, гос.рег.номер)";
            _translation["form_issuer_find"] = "Поиск эмитента";
            _translation["form_issuer_find_by_bond"] = "Облигация";
            _translation["form_issuer_find_by_stock"] = "Акция";
            _translation["form_report"] = "Тип отчетности:";
            _translation["form_report_rsbu_balance"] = "Бухгалтерский баланс РСБУ (тыс.руб.)";
            _translation["form_report_rsbu_finance"] = "Отчёт о финансовых результатах РСБУ (тыс. руб.)";
            _translation["form_report_msfo_real"] = "Отчетность МСФО (реальный сектор)";
            _translation["form_report_msfo_finance"] = "Отчетность МСФО (финансовый сектор)";
            _translation["form_report_cash_flow"] = "Отчет о движении денежных средств РСБУ (тыс. руб)";
            _translation["form_period"] = "Период:";
            _translation["form_button"] = "Получить данные";
            _translation["form_load_select_error"] = "Не удалось получить список эмитентов";
            _translation["form_issuer_search_not_found"] = "Не найдены эмитенты по запросу";
            // The number three appears only in this text, so a change to the required search
            // length needs a matching edit here and in FillEnglish.
            _translation["form_issuer_search_minimum_length"] = "Введите не менее трех символов";

            _translation["support"] = "поддержка:";
            _translation["issuer"] = "Организация:";
            _translation["period"] = "Период:";
            _translation["report"] = "Отчетность:";
            _translation["indicators"] = "Показатель";

            // Each report_ entry reads a form_report_ value set above, so the number after report_
            // resolves to the same label as that form option; e.g. report_23 gets "Бухгалтерский
            // баланс РСБУ (тыс.руб.)". On a fresh dictionary these reads throw if moved above the
            // form_report_ lines. The value is taken at this point, so a later reassignment of
            // form_report_rsbu_balance does not change report_23.
            _translation["report_23"] = _translation["form_report_rsbu_balance"];
            _translation["report_21"] = _translation["form_report_rsbu_finance"];
            _translation["report_97"] = _translation["form_report_msfo_real"];
            _translation["report_95"] = _translation["form_report_msfo_finance"];
            _translation["report_99"] = _translation["form_report_cash_flow"];

            // indicator_105 is the only indicator_ key given text in this table, so a lookup of
            // any other indicator_ key fails.
            _translation["indicator_105"] = "Ед. измерения";
        }

        /// <summary>
        /// Same key set as FillRussian, so running it after FillRussian on the same instance
        /// replaces every Russian value.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "RAS and IFRS financial reporting";
            _translation["form_issuer"] = "Organization:";
            _translation["form_issuer_by_name"] = "By name, TIN, OGRN, LEI";
            _translation["form_issuer_by_code"] = "By issue (ISIN, CUSIP, state reg. number)";
            _translation["form_issuer_find"] = "Issuer search";
            _translation["form_issuer_find_by_bond"] = "Bond";
            _translation["form_issuer_find_by_stock"] = "Share";
            _translation["form_report"] = "Report type:";
            _translation["form_report_rsbu_balance"] = "Balance sheet (thous. RUB)";
            _translation["form_report_rsbu_finance"] = "Profit and loss account (thous. RUB)";
            _translation["form_report_msfo_real"] = "IFRS Indicators (real sector)";
            _translation["form_report_msfo_finance"] = "IFRS Indicators (financial sector)";
            _translation["form_report_cash_flow"] = "Cash flow statement (thous. RUB)";
            _translation["form_period"] = "Period:";
            _translation["form_button"] = "Get the data";
            _translation["form_load_select_error"] = "Issuer is not found in the database";
            _translation["form_issuer_search_not_found"] = "Issuer not found!";
            _translation["form_issuer_search_minimum_length"] = "Please type at least three characters";

            _translation["support"] = "support:";
            _translation["issuer"] = "Organization:";
            _translation["period"] = "Period:";
            _translation["report"] = "Report:";
            _translation["indicators"] = "Indicators";

            // Same aliasing as in the Russian method, so these lines must stay below this method's
            // form_report_ lines; e.g. report_99 becomes "Cash flow statement (thous. RUB)".
            _translation["report_23"] = _translation["form_report_rsbu_balance"];
            _translation["report_21"] = _translation["form_report_rsbu_finance"];
            _translation["report_97"] = _translation["form_report_msfo_real"];
            _translation["report_95"] = _translation["form_report_msfo_finance"];
            _translation["report_99"] = _translation["form_report_cash_flow"];

            _translation["indicator_105"] = "Unit";
        }

        /// <summary>
        /// The default comparer is ordinal and case-sensitive, so "Form_title" would not match
        /// "form_title".
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
