/*
 * Keeps the Russian and English text for the add-in's ribbon as key-to-text pairs in a single
 * dictionary. A new instance starts with an empty table. FillRussian or FillEnglish then writes
 * every ribbon key for its language through the dictionary indexer, so a later call overwrites the
 * values of the keys both methods share. The keys cover group captions, button labels, short
 * screentips, longer supertips, dynamic-menu headers and separators, template menu items and the
 * logout prompt. Because every value sits under a literal string key, a key must be spelled the
 * same way in both methods and wherever it is read.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    /// <summary>
    /// Sealed, so it cannot be subclassed; new ribbon text is added as a new key written in both
    /// FillRussian and FillEnglish, not by extending the type.
    /// </summary>
    public sealed class Menu
    {
        /// <summary>
        /// Maps each ribbon key to its display text for whichever language was filled last. The
        /// dictionary uses the default string comparer, which is ordinal and case-sensitive, so
        /// issue_button_label and Issue_button_label would be two separate entries. The field is
        /// initialized where it is declared, so the table already exists, empty, before the
        /// constructor body runs.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        /// <summary>
        /// Does no filling of its own: right after construction the table has no entries, and it
        /// gains text only when FillRussian or FillEnglish runs.
        /// </summary>
        public Menu()
        {
        }

        /// <summary>
        /// Writes the Russian value for each ribbon key. Indexer assignment adds a missing key or
        /// replaces an existing value and never removes anything. Running this after FillEnglish
        /// therefore turns every shared key Russian, while English-only keys, such as the template
        /// labels ending in EN, stay in the table beside the Russian ones.
        /// </summary>
        private void FillRussian()
        {
            // Ribbon group captions; every key here ends in _group_label and has a twin of the
            // same name in FillEnglish.
            _translation["auth_group_label"] = "Доступ";
            _translation["issue_group_label"] = "Облигации";
            _translation["quotes_group_label"] = "Котировки";
            _translation["instrument_group_label"] = "Инструментарий";
            _translation["index_group_label"] = "Индексы и статистика";
            _translation["stock_group_label"] = "Акции";
            _translation["issuer_group_label"] = "Эмитенты";
            _translation["directory_group_label"] = "Справочник";
            _translation["support_group_label"] = "Поддержка";
            _translation["functions_group_label"] = "Функции";
            _translation["templates_group_label"] = "Демонстрационные шаблоны";

            // Button captions. Most keys follow the name_button_label pattern, but the entries
            // from labelButtonTradingFloors onward use a labelButton prefix instead. A new key
            // should copy the pattern of its neighbours and be spelled the same in FillEnglish.
            _translation["issue_button_label"] = "Информация по эмиссии";
            _translation["watchlist_button_label"] = "Watchlist";
            _translation["calc_button_label"] = "Калькулятор";
            _translation["calendar_button_label"] = "Календарь событий";
            _translation["indices_button_label"] = "Текущие значения";
            _translation["index_archive_button_label"] = "Архив по индексу";
            _translation["issue_quotes_button_label"] = "По бумаге за период";
            _translation["trading_floor_quotes_button_label"] = "По бирже на дату";
            _translation["auth_button_label"] = "Авторизация";
            _translation["exit_button_label"] = "Выход";
            _translation["bond_maps_button_label"] = "Карты рынка";
            _translation["settings_button_label"] = "Настройки";
            _translation["about_button_label"] = "О программе";
            _translation["stock_button_label"] = "Информация по акции";
            _translation["saved_query_button_label"] = "Сохраненные запросы";
            _translation["new_issues_button_label"] = "Новые выпуски";
            _translation["issuer_report_button_label"] = "Отчетность РСБУ и МСФО";
            // RAS and IFRS keep their English abbreviations even in the Russian table, so these
            // two values are identical in both methods.
            _translation["labelButtonTradingFloors"] = "Торговые площадки";
            _translation["labelButtonRatingAgencies"] = "Рейтинговые агентства";
            _translation["labelButtonIndices"] = "Индексы";
            _translation["labelButtonMutualFunds"] = "Фонды";
            _translation["labelButtonRAS"] = "RAS";
            _translation["labelButtonIFRS"] = "IFRS";

            // Help, the support-site caption and the fx part of the recalculate caption stay in
            // Latin script here as well; only the mail caption and the rest of the recalculate
            // caption are Russian.
            _translation["labelButtonHelp"] = "Help";
            _translation["labelButtonSupportSite"] = "Support Galnerel";
            _translation["labelButtonSupportMail"] = "На почту";
            _translation["labelButtonFuncRecalculate"] = "Пересчитать fx";

            // Short tooltip titles, one per button key with _screentip in place of _label. Most
            // repeat the caption of the same button word for word, so a caption change usually
            // means editing both entries. The exit button and the labelButton entries have no
            // screentip or supertip keys at all.
            _translation["issue_button_screentip"] = "Информация по эмиссии";
            _translation["watchlist_button_screentip"] = "Watchlist";
            _translation["calc_button_screentip"] = "Калькулятор";
            _translation["calendar_button_screentip"] = "Календарь событий";
            _translation["indices_button_screentip"] = "Текущие значения";
            _translation["index_archive_button_screentip"] = "Архив по индексу";
            _translation["issue_quotes_button_screentip"] = "По бумаге за период";
            _translation["trading_floor_quotes_button_screentip"] = "По бирже на дату";
            _translation["auth_button_screentip"] = "Авторизация";
            _translation["bond_maps_button_screentip"] = "Карты рынка";
            _translation["settings_button_screentip"] = "Настройки";
            _translation["about_button_screentip"] = "О программе";
            _translation["stock_button_screentip"] = "Информация по акции";
            _translation["saved_query_button_screentip"] = "Сохраненные запросы";
            _translation["new_issues_button_screentip"] = "Новые выпуски";
            _translation["issuer_report_button_screentip"] = "Отчетность РСБУ и МСФО";

            // Longer tooltip descriptions under _supertip keys. Several state figures in plain
            // text: the 2500-row limit, five and ten years of index history, and forty trading
            // days of quotes. Nothing here derives those numbers from a setting, so if any limit
            // changes, these strings and their English twins must be edited by hand. The same 2500
            // appears in the too_many_records notification.
            _translation["issue_button_supertip"] = "Параметры, котировки и график выплат по бумаге";
            _translation["watchlist_button_supertip"] = "Обновление информации по бумагам из Watchlist";
            _translation["calc_button_supertip"] = "Расчет доходности по цене в процентах от номинала (без НКД)";
            _translation["calendar_button_supertip"] = "Информация по архивным и предстоящим событиям. Лимит на количество записей - 2500.";
            _translation["indices_button_supertip"] = "Получение текущих значений индексов Galnerel и данных статистики рынка облигаций";
            _translation["index_archive_button_supertip"] = "Получение архивных значений индексов. Доступная глубина истории: ежедневные индексы - 5 лет, ежемесячные - 10 лет.";
            _translation["issue_quotes_button_supertip"] = "Получение всех котировок по бумаге за период. Лимит на количество записей - 2500.";
            _translation["trading_floor_quotes_button_supertip"] = "Получение котировок по бирже на дату. Котировки доступны за последние 40 торговых дней, лимит на количество записей - 2500.";
            _translation["auth_button_supertip"] = "Авторизация и выбор языка надстройки";
            _translation["bond_maps_button_supertip"] = "Получение котировок и построение графика по преднастроенным картам и бенчмаркам на дату";
            _translation["settings_button_supertip"] = "Настройки соединения";
            _translation["about_button_supertip"] = "Текущая версия";
            _translation["stock_button_supertip"] = "Параметры акции, информация по торгам и дивидендам";
            _translation["saved_query_button_supertip"] = "Поиск облигаций по сохраненным критериям. Лимит на количество записей - 2500.";
            _translation["new_issues_button_supertip"] = "Поиск выпусков по регионам, странам и типам бумаг за последний месяц. Лимит на количество записей - 2500.";
            _translation["issuer_report_button_supertip"] = "Бухгалтерский баланс, отчёт о финансовых результатах, показатели МСФО";

            // Headers of the dynamic menus. The two spaces on each side of the word are part of
            // the stored value, so code reading this key gets the padded text, and trimming it
            // here changes what is returned.
            _translation["dynamicMenuBondsLabel"] = "  Облигации  ";
            _translation["dynamicMenuBondsNamesLabel"] = "Названия облигаций";
            _translation["dynamicMenuBondsInstrumentTypeLabel"] = "Тип инструмента";
            _translation["dynamicMenuBondsClassLabel"] = "Классификатор";
            _translation["dynamicMenuBondsQuotesLabel"] = "Котировки";
            // dynamicMenuBondsFRNLabel and dynamicMenuBondsCalcFRNLabel hold the same text but are
            // separate keys, so each needs its own edit in both languages.
            _translation["dynamicMenuBondsFRNLabel"] = "FRN метрики";
            _translation["dynamicMenuBondsDatesLabel"] = "Поток и даты";
            _translation["dynamicMenuBondsCalcLabel"] = "Калькулятор";
            _translation["dynamicMenuBondsCalcFRNLabel"] = "FRN метрики";
            _translation["dynamicMenuBondsRatingsLabel"] = "Рейтинги";
            _translation["dynamicMenuBondsAmountLabel"] = "Объемы и номиналы";

            // Stock submenu items; several texts such as Тип инструмента and Котировки repeat bond
            // and fund entries, but each submenu keeps its own key.
            _translation["dynamicMenuStocksLabel"] = "  Акции  ";
            _translation["dynamicMenuStocksIdentificatorsLabel"] = "Идентификаторы";
            _translation["dynamicMenuStocksInstrumentTypeLabel"] = "Тип инструмента";
            _translation["dynamicMenuStocksDividendsLabel"] = "Дивиденды";
            _translation["dynamicMenuStocksQuotesLabel"] = "Котировки";
            _translation["dynamicMenuStocksParametersLabel"] = "Параметры";
            _translation["dynamicMenuStocksAboutLabel"] = "О компании";

            // Fund submenu: keys starting dynamicMenuETFETF belong to the ETF branch and keys
            // starting dynamicMenuETFMutualFund to the mutual fund branch; NAV is rendered as СЧА
            // in both.
            _translation["dynamicMenuETFLabel"] = "  ПИФ и ETF  ";
            _translation["dynamicMenuETFETFLabel"] = "ETF";
            _translation["dynamicMenuETFETFDividendsLabel"] = "Дивиденды";
            _translation["dynamicMenuETFETFQuotesLabel"] = "Котировки";
            _translation["dynamicMenuETFETFNAVLabel"] = "СЧА";
            _translation["dynamicMenuETFETFParametersLabel"] = "Параметры";
            _translation["dynamicMenuETFMutualFundLabel"] = "ПИФ";
            _translation["dynamicMenuETFMutualFundQuotesLabel"] = "Котировки";
            _translation["dynamicMenuETFMutualFundNAVLabel"] = "СЧА";
            _translation["dynamicMenuETFMutualFundParametersLabel"] = "Параметры";
            _translation["dynamicMenuETFInstrumentTypeLabel"] = "Тип инструмента";
            _translation["dynamicMenuETFTradingFloorsLabel"] = "Торговые площадки";

            _translation["dynamicMenuCompaniesLabel"] = "  Компании  ";
            _translation["dynamicMenuCompaniesAboutLabel"] = "О компании";
            _translation["dynamicMenuCompaniesInstrumentTypeLabel"] = "Тип инструмента";
            _translation["dynamicMenuCompaniesReportLabel"] = "Отчетность";
            _translation["dynamicMenuCompaniesRatingsLabel"] = "Рейтинги";

            // The index menu has only this padded header key; no item or separator keys for it are
            // written here.
            _translation["dynamicMenuIndicesLabel"] = "  Индексы  ";

            // Separator captions inside the bond menu, numbered from 0 to 15, while the stock
            // separators below run from 1 to 10. A key built from an index therefore has to use
            // each menu's own starting number. Bid-Ask, Open-Close, Indicative, Last, Min-Max and
            // Online are kept in English in both tables.
            _translation["dynamicMenuBondsSeparator0"] = "Торговые площадки";
            _translation["dynamicMenuBondsSeparator1"] = "Последняя дата котировки";
            _translation["dynamicMenuBondsSeparator2"] = "Bid-Ask";
            _translation["dynamicMenuBondsSeparator3"] = "Open-Close";
            _translation["dynamicMenuBondsSeparator4"] = "Indicative";
            _translation["dynamicMenuBondsSeparator5"] = "Last";
            _translation["dynamicMenuBondsSeparator6"] = "Min-Max";
            _translation["dynamicMenuBondsSeparator7"] = "Online";
            _translation["dynamicMenuBondsSeparator8"] = "Прочие цены";
            _translation["dynamicMenuBondsSeparator9"] = "Объемные метрики";
            _translation["dynamicMenuBondsSeparator10"] = "Купоны и НКД";
            _translation["dynamicMenuBondsSeparator11"] = "Амортизация и погашение";
            _translation["dynamicMenuBondsSeparator12"] = "Оферты";
            _translation["dynamicMenuBondsSeparator13"] = "Размещение и регистрация";
            _translation["dynamicMenuBondsSeparator14"] = "От цены";
            _translation["dynamicMenuBondsSeparator15"] = "От доходности";

            // Stock separators start at 1, not 0, and captions shared with the bond list sit at
            // different numbers here: for example, Online is 7 for bonds and 6 for stocks.
            _translation["dynamicMenuStocksSeparator1"] = "Торговые площадки";
            _translation["dynamicMenuStocksSeparator2"] = "Последняя дата котировки";
            _translation["dynamicMenuStocksSeparator3"] = "Bid-Ask";
            _translation["dynamicMenuStocksSeparator4"] = "Open-Close";
            _translation["dynamicMenuStocksSeparator5"] = "Min-Max";
            _translation["dynamicMenuStocksSeparator6"] = "Online";
            _translation["dynamicMenuStocksSeparator7"] = "Прочие цены";
            _translation["dynamicMenuStocksSeparator8"] = "Изменение цены закрытия (%)";
            _translation["dynamicMenuStocksSeparator9"] = "Капитализация";
            _translation["dynamicMenuStocksSeparator10"] = "Объемные метрики";

            // Company submenu separators use their own AboutSeparator prefix and are numbered from
            // 1.
            _translation["dynamicMenuCompaniesAboutSeparator1"] = "Страна и отрасль";
            _translation["dynamicMenuCompaniesAboutSeparator2"] = "Коды и названия";

            // Template statistics items. Apart from the padded menu header, these keys end in RU,
            // while FillEnglish writes a separate set ending in EN, so the two languages never
            // share these entries. Several Russian items, such as the growth and fall leaders,
            // Russia, Belarus and the Galnerel index templates, have no English counterpart at
            // all.
            _translation["templatesMenuStatisticsLabel"] = "  Статистика рынка  ";
            _translation["templatesGrowthFallLeadersRULabel"] = "Лидеры роста и падения";
            _translation["templatesRussiaStatsRULabel"] = "Россия";
            _translation["templatesBelarusStatsRULabel"] = "Беларусь";
            _translation["templatesCISStatsRULabel"] = "СНГ";
            _translation["templatesEMStatsRULabel"] = "EM";
            _translation["templatesDMStatsRULabel"] = "DM";
            _translation["templatesEMCDSStatsRULabel"] = "CDS";
            _translation["templatesMEStatsRULabel"] = "Ближний Восток";
            _translation["templatesCEEStatsRULabel"] = "Восточная Европа";
            _translation["templatesLAStatsRULabel"] = "Латинская Америка";
            _translation["templatesAfricaStatsRULabel"] = "Африка";
            _translation["templatesAsiaStatsRULabel"] = "Азия";
            _translation["templatesChinaFinancialMarketRULabel"] = "Китай";
            _translation["templatesIndiaFinancialMarketRULabel"] = "Индия";
            _translation["templatesCurrencyMonitorDashboardRULabel"] = "Валюта";
            _translation["templatesSovereignBondYieldsMonitoringRULabel"] = "Доходность суверенных облигаций";
            _translation["templatesTotalReturnPriceIndicesRULabel"] = "Индексы цены и доходности Galnerel";

            // Portfolio template items follow the same RU suffix rule; the expected cash flow item
            // has no EN key in FillEnglish.
            _translation["templatesMenuPortfolioLabel"] = "  Портфель  ";
            _translation["templatesPortfolioViewDemoRULabel"] = "Файл-шаблон мониторинга портфеля";
            _translation["templatesBondPortfolioViewDemoRULabel"] = "Портфель облигаций";
            _translation["templatesPortfolioLimitsMonitoringRULabel"] = "Мониторинг портфеля с лимитами";
            _translation["templatesExpectedPortfolioCashFlow2019RULabel"] = "Ожидаемые платежи по портфелю облигаций";

            _translation["templatesMenuOtherLabel"] = "  Другие шаблоны  ";

            // The COVID and Argentine ACI keys carry no language suffix. Unlike the statistics and
            // portfolio items, both methods write the same key, and the later call overwrites the
            // value.
            _translation["templatesCovidLabel"] = "COVID";
            _translation["templatesACIArgentineanFRNLabel"] = "НКД по внутренним FRN Аргентины";

            // Texts for the logout confirmation: header, question and the two button captions. The
            // header repeats the exit_button_label text but is a separate key.
            _translation["messageLogout_header"] = "Выход";
            _translation["messageLogout_text"] = "Вы уверены, что хотите выйти?";
            _translation["messageLogout_button_yes"] = "ОК";
            _translation["messageLogout_button_no"] = "Отменить";
        }

        /// <summary>
        /// Writes the English value for each ribbon key. Apart from the template items, it writes
        /// exactly the keys FillRussian writes, so after it runs those entries are English.
        /// Russian-only template keys with the RU suffix remain if FillRussian ran earlier.
        /// </summary>
        private void FillEnglish()
        {
            _translation["auth_group_label"] = "Access";
            _translation["issue_group_label"] = "Bonds";
            _translation["quotes_group_label"] = "Quotes";
            _translation["instrument_group_label"] = "Tools";
            _translation["index_group_label"] = "Indices and statistics";
            _translation["stock_group_label"] = "Stocks";
            _translation["issuer_group_label"] = "Issuers";
            _translation["directory_group_label"] = "Directory";
            _translation["support_group_label"] = "Support";
            _translation["functions_group_label"] = "Functions";
            _translation["templates_group_label"] = "Templates";

            _translation["issue_button_label"] = "Issue information";
            _translation["watchlist_button_label"] = "Watchlist";
            _translation["calc_button_label"] = "Calculator";
            _translation["calendar_button_label"] = "Calendar";
            _translation["indices_button_label"] = "Current values";
            _translation["index_archive_button_label"] = "Index archive";
            _translation["issue_quotes_button_label"] = "By issue over a period of time";
            _translation["trading_floor_quotes_button_label"] = "By trading floor on date";
            _translation["auth_button_label"] = "Authorization";
            _translation["exit_button_label"] = "Exit";
            _translation["bond_maps_button_label"] = "Bond maps";
            _translation["settings_button_label"] = "Settings";
            _translation["about_button_label"] = "About";
            _translation["stock_button_label"] = "Stock information";
            _translation["saved_query_button_label"] = "Saved queries";
            _translation["new_issues_button_label"] = "New issues";
            _translation["issuer_report_button_label"] = "Financial reports";
            _translation["labelButtonTradingFloors"] = "Trading grounds";
            _translation["labelButtonRatingAgencies"] = "Rating agencies";
            _translation["labelButtonIndices"] = "Indices";
            _translation["labelButtonMutualFunds"] = "Mutual funds";
            _translation["labelButtonRAS"] = "RAS";
            _translation["labelButtonIFRS"] = "IFRS";

            _translation["labelButtonHelp"] = "Help";
            _translation["labelButtonSupportSite"] = "Support Galnerel";
            _translation["labelButtonSupportMail"] = "Send e-mail";
            _translation["labelButtonFuncRecalculate"] = "Calculate fx";

            _translation["issue_button_screentip"] = "Issue information";
            _translation["watchlist_button_screentip"] = "Watchlist";
            _translation["calc_button_screentip"] = "Calculator";
            _translation["calendar_button_screentip"] = "Calendar";
            _translation["indices_button_screentip"] = "Current values";
            _translation["index_archive_button_screentip"] = "Index archive";
            _translation["issue_quotes_button_screentip"] = "By issue over a period of time";
            _translation["trading_floor_quotes_button_screentip"] = "By trading floor on date";
            _translation["auth_button_screentip"] = "Authorization";
            _translation["bond_maps_button_screentip"] = "Bond maps";
            _translation["settings_button_screentip"] = "Settings";
            _translation["about_button_screentip"] = "About";
            _translation["stock_button_screentip"] = "Stock information";
            _translation["saved_query_button_screentip"] = "Saved queries";
            _translation["new_issues_button_screentip"] = "New issues";
            _translation["issuer_report_button_screentip"] = "Financial reports";

            _translation["issue_button_supertip"] = "Issue parameters, quotes and payment schedule";
            _translation["watchlist_button_supertip"] = "Updating data of the Watchlist's issues";
            // ACI is the English counterpart of НКД in the Russian text; keep the two terms paired
            // when editing either supertip.
            _translation["calc_button_supertip"] = "Yield calculating by the price as % of face value (excluding ACI)";
            _translation["calendar_button_supertip"] = "Archive and coming issue events. Rows limit is 2500.";
            _translation["indices_button_supertip"] = "Receiving data on current Galnerel indices values and bond market statistics";
            _translation["index_archive_button_supertip"] = "Receiving data on archive indices values. Accessible history: daily indices for 5 years, monthly indices for 10 years.";
            _translation["issue_quotes_button_supertip"] = "Receiving data on issue quotes. Rows limit is 2500.";
            _translation["trading_floor_quotes_button_supertip"] = "Receiving quotes from trading floor on date. Quotes are accessible for last 40 trading days, rows limit is 2500.";
            _translation["auth_button_supertip"] = "Authorization and language settings";
            _translation["bond_maps_button_supertip"] = "Receiving data on issue quotes and creating a graph of pre-set bond maps and benchmarks";
            _translation["settings_button_supertip"] = "Connection settings";
            _translation["about_button_supertip"] = "Current version";
            _translation["stock_button_supertip"] = "Share parameters, trading and dividend data";
            _translation["saved_query_button_supertip"] = "Bond search by saved criteria. Rows limit is 2500.";
            _translation["new_issues_button_supertip"] = "Bond search by region, country and issue kind for the last month. Row limit is 2500.";
            _translation["issuer_report_button_supertip"] = "Balance sheet, profit and loss account, IFRS Indicators";

            _translation["dynamicMenuBondsLabel"] = "  Bonds  ";
            _translation["dynamicMenuBondsNamesLabel"] = "Bond Name";
            _translation["dynamicMenuBondsInstrumentTypeLabel"] = "Instrument Type";
            _translation["dynamicMenuBondsClassLabel"] = "Classification";
            _translation["dynamicMenuBondsQuotesLabel"] = "Quotes";
            _translation["dynamicMenuBondsFRNLabel"] = "FRN metrics";
            // The doubled ampersand stands for one visible ampersand: in Windows Forms and Office
            // ribbon captions a single ampersand marks an access key and is not drawn. The Russian
            // values do not use the character, so only English entries need the doubling. Any new
            // English caption with an ampersand should double it too.
            _translation["dynamicMenuBondsDatesLabel"] = "Cash Flow && Dates";
            _translation["dynamicMenuBondsCalcLabel"] = "Calculator";
            _translation["dynamicMenuBondsCalcFRNLabel"] = "FRN metrics";
            _translation["dynamicMenuBondsRatingsLabel"] = "Ratings";
            _translation["dynamicMenuBondsAmountLabel"] = "Volumes && Face Value";

            _translation["dynamicMenuStocksLabel"] = "  Stocks  ";
            _translation["dynamicMenuStocksIdentificatorsLabel"] = "Identificators";
            _translation["dynamicMenuStocksInstrumentTypeLabel"] = "Instrument Type";
            _translation["dynamicMenuStocksDividendsLabel"] = "Dividends";
            _translation["dynamicMenuStocksQuotesLabel"] = "Quotes";
            _translation["dynamicMenuStocksParametersLabel"] = "Parameters";
            _translation["dynamicMenuStocksAboutLabel"] = "About Companies";

            _translation["dynamicMenuETFLabel"] = "  Mutual Funds && ETF  ";
            _translation["dynamicMenuETFETFLabel"] = "ETF";
            _translation["dynamicMenuETFETFDividendsLabel"] = "Dividends";
            _translation["dynamicMenuETFETFQuotesLabel"] = "Quotes";
            _translation["dynamicMenuETFETFNAVLabel"] = "NAV";
            _translation["dynamicMenuETFETFParametersLabel"] = "Parameters";

            _translation["dynamicMenuETFMutualFundLabel"] = "Mutual Funds";
            _translation["dynamicMenuETFMutualFundQuotesLabel"] = "Quotes";
            _translation["dynamicMenuETFMutualFundNAVLabel"] = "NAV";
            _translation["dynamicMenuETFMutualFundParametersLabel"] = "Parameters";
            _translation["dynamicMenuETFInstrumentTypeLabel"] = "Instrument Type";
            _translation["dynamicMenuETFTradingFloorsLabel"] = "Trading Floors";

            _translation["dynamicMenuCompaniesLabel"] = "  Companies  ";
            _translation["dynamicMenuCompaniesAboutLabel"] = "About Companies";
            _translation["dynamicMenuCompaniesInstrumentTypeLabel"] = "Instrument Type";
            _translation["dynamicMenuCompaniesReportLabel"] = "Reports";
            _translation["dynamicMenuCompaniesRatingsLabel"] = "Ratings";

            _translation["dynamicMenuIndicesLabel"] = "  Indexes  ";

            // Same separator numbering as the Russian table, bond separators 0 to 15, so the
            // number-to-text pairs stay aligned across languages.
            _translation["dynamicMenuBondsSeparator0"] = "Trading Floors";
            _translation["dynamicMenuBondsSeparator1"] = "Last Price Date";
            _translation["dynamicMenuBondsSeparator2"] = "Bid-Ask";
            _translation["dynamicMenuBondsSeparator3"] = "Open-Close";
            _translation["dynamicMenuBondsSeparator4"] = "Indicative";
            _translation["dynamicMenuBondsSeparator5"] = "Last";
            _translation["dynamicMenuBondsSeparator6"] = "Min-Max";
            _translation["dynamicMenuBondsSeparator7"] = "Online";
            _translation["dynamicMenuBondsSeparator8"] = "Other Quotes";
            _translation["dynamicMenuBondsSeparator9"] = "Volume Metrics";
            _translation["dynamicMenuBondsSeparator10"] = "Coupons && ACI";
            _translation["dynamicMenuBondsSeparator11"] = "Partial && Full Redemption";
            _translation["dynamicMenuBondsSeparator12"] = "Options";
            _translation["dynamicMenuBondsSeparator13"] = "Placement && Registrations";
            _translation["dynamicMenuBondsSeparator14"] = "From Price";
            _translation["dynamicMenuBondsSeparator15"] = "From Yield";

            _translation["dynamicMenuStocksSeparator1"] = "Trading Floors";
            _translation["dynamicMenuStocksSeparator2"] = "Last Price Date";
            _translation["dynamicMenuStocksSeparator3"] = "Bid-Ask";
            _translation["dynamicMenuStocksSeparator4"] = "Open-Close";
            _translation["dynamicMenuStocksSeparator5"] = "Min-Max";
            _translation["dynamicMenuStocksSeparator6"] = "Online";
            _translation["dynamicMenuStocksSeparator7"] = "Other Quotes";
            _translation["dynamicMenuStocksSeparator8"] = "Change of close price (%)";
            _translation["dynamicMenuStocksSeparator9"] = "Capitalization";
            _translation["dynamicMenuStocksSeparator10"] = "Volume Metrics";

            _translation["dynamicMenuCompaniesAboutSeparator1"] = "Country && Industry";
            _translation["dynamicMenuCompaniesAboutSeparator2"] = "Codes && Name";

            // Each EN key here pairs with the Russian key of the same stem ending in RU, for
            // example templatesCISStatsENLabel with templatesCISStatsRULabel; a stem present only
            // in FillRussian gets no English item.
            _translation["templatesMenuStatisticsLabel"] = "  Market Statistics  ";
            _translation["templatesCISStatsENLabel"] = "CIS";
            _translation["templatesEMStatsENLabel"] = "EM";
            _translation["templatesDMStatsENLabel"] = "DM";
            _translation["templatesEMCDSStatsENLabel"] = "CDS";
            _translation["templatesMEStatsENLabel"] = "Middle East";
            _translation["templatesCEEStatsENLabel"] = "Eastern Europe";
            _translation["templatesLAStatsENLabel"] = "Latin America";
            _translation["templatesAfricaStatsENLabel"] = "Africa";
            _translation["templatesAsiaStatsENLabel"] = "Asia";
            _translation["templatesChinaFinancialMarketENLabel"] = "China";
            _translation["templatesIndiaFinancialMarketENLabel"] = "India";
            _translation["templatesCurrencyMonitorDashboardENLabel"] = "Currency";
            _translation["templatesSovereignBondYieldsMonitoringENLabel"] = "Sovereign bond yields";

            // The portfolio list likewise uses EN keys; the 2019 expected cash flow stem has no
            // entry here.
            _translation["templatesMenuPortfolioLabel"] = "  Portfolio  ";
            _translation["templatesPortfolioViewDemoENLabel"] = "Portfolio monitoring template file";
            _translation["templatesBondPortfolioViewDemoENLabel"] = "Bond portfolio";
            _translation["templatesPortfolioLimitsMonitoringENLabel"] = "Portfolio Limits Monitoring";

            _translation["templatesMenuOtherLabel"] = "  Other templates  ";

            // Suffix-free template keys shared with FillRussian; their value follows whichever
            // fill method ran last.
            _translation["templatesCovidLabel"] = "COVID";
            _translation["templatesACIArgentineanFRNLabel"] = "Argentine ACI for domestic FRN";

            // Logout confirmation texts under the same four keys as the Russian version.
            _translation["messageLogout_header"] = "Exit";
            _translation["messageLogout_text"] = "Are you sure you want to log out?";
            _translation["messageLogout_button_yes"] = "OK";
            _translation["messageLogout_button_no"] = "Cancel";
        }
    }
}
