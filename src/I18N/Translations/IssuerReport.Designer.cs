namespace ZenteVex.I18N.Translations
{
    public class IssuerReport : Dictionary
    {
        private void FillRussian()
        {
            this._translation["form_title"] = "Финансовая отчетность организаций по РСБУ и МСФО";
            this._translation["form_issuer"] = "Организация:";
            this._translation["form_issuer_by_name"] = "По наименованию, ИНН, ОГРН, LEI";
            this._translation["form_issuer_by_code"] = "По ценной бумаге (ISIN, CUSIP, гос.рег.номер)";
            this._translation["form_issuer_find"] = "Поиск эмитента";
            this._translation["form_issuer_find_by_bond"] = "Облигация";
            this._translation["form_issuer_find_by_stock"] = "Акция";
            this._translation["form_report"] = "Тип отчетности:";
            this._translation["form_report_rsbu_balance"] = "Бухгалтерский баланс РСБУ (тыс.руб.)";
            this._translation["form_report_rsbu_finance"] = "Отчёт о финансовых результатах РСБУ (тыс. руб.)";
            this._translation["form_report_msfo_real"] = "Отчетность МСФО (реальный сектор)";
            this._translation["form_report_msfo_finance"] = "Отчетность МСФО (финансовый сектор)";
            this._translation["form_report_cash_flow"] = "Отчет о движении денежных средств РСБУ (тыс. руб)";
            this._translation["form_period"] = "Период:";
            this._translation["form_button"] = "Получить данные";
            this._translation["form_load_select_error"] = "Не удалось получить список эмитентов";
            this._translation["form_issuer_search_not_found"] = "Не найдены эмитенты по запросу";
            this._translation["form_issuer_search_minimum_length"] = "Введите не менее трех символов";
            this._translation["support"] = "поддержка:";
            this._translation["issuer"] = "Организация:";
            this._translation["period"] = "Период:";
            this._translation["report"] = "Отчетность:";
            this._translation["indicators"] = "Показатель";
            this._translation["report_23"] = this._translation["form_report_rsbu_balance"];
            this._translation["report_21"] = this._translation["form_report_rsbu_finance"];
            this._translation["report_97"] = this._translation["form_report_msfo_real"];
            this._translation["report_95"] = this._translation["form_report_msfo_finance"];
            this._translation["report_99"] = this._translation["form_report_cash_flow"];
            this._translation["indicator_105"] = "Ед. измерения";
        }
        
        private void FillEnglish()
        {
            this._translation["form_title"] = "RAS and IFRS financial reporting";
            this._translation["form_issuer"] = "Organization:";
            this._translation["form_issuer_by_name"] = "By name, TIN, OGRN, LEI";
            this._translation["form_issuer_by_code"] = "By issue (ISIN, CUSIP, state reg. number)";
            this._translation["form_issuer_find"] = "Issuer search";
            this._translation["form_issuer_find_by_bond"] = "Bond";
            this._translation["form_issuer_find_by_stock"] = "Share";
            this._translation["form_report"] = "Report type:";
            this._translation["form_report_rsbu_balance"] = "Balance sheet (thous. RUB)";
            this._translation["form_report_rsbu_finance"] = "Profit and loss account (thous. RUB)";
            this._translation["form_report_msfo_real"] = "IFRS Indicators (real sector)";
            this._translation["form_report_msfo_finance"] = "IFRS Indicators (financial sector)";
            this._translation["form_report_cash_flow"] = "Cash flow statement (thous. RUB)";
            this._translation["form_period"] = "Period:";
            this._translation["form_button"] = "Get the data";
            this._translation["form_load_select_error"] = "Issuer is not found in the database";
            this._translation["form_issuer_search_not_found"] = "Issuer not found!";
            this._translation["form_issuer_search_minimum_length"] = "Please type at least three characters";
            this._translation["support"] = "support:";
            this._translation["issuer"] = "Organization:";
            this._translation["period"] = "Period:";
            this._translation["report"] = "Report:";
            this._translation["indicators"] = "Indicators";
            this._translation["report_23"] = this._translation["form_report_rsbu_balance"];
            this._translation["report_21"] = this._translation["form_report_rsbu_finance"];
            this._translation["report_97"] = this._translation["form_report_msfo_real"];
            this._translation["report_95"] = this._translation["form_report_msfo_finance"];
            this._translation["report_99"] = this._translation["form_report_cash_flow"];
            this._translation["indicator_105"] = "Unit";
        }
        
        private System.Collections.Generic.Dictionary<string, string> _translation = new System.Collections.Generic.Dictionary<string, string>();
        
        public IssuerReport() : base("")
        {
        }
    }
}
