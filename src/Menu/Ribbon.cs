/*
 * Drives the add-in's ribbon through Office callbacks. It hands Office the ribbon XML, then
 * answers queries for labels, tips, icons, enabled and visible states and dynamic menu contents,
 * and it reacts to clicks. A click is routed by control id to one of these actions: sign-out, a
 * modal tool window, a reference PDF, a sheet filled with exchange, agency or fund data, an
 * inserted worksheet function, or a downloaded template workbook. Nearly every answer comes from
 * static tables keyed by control id, so a new control needs entries in the right tables. Two
 * pieces of static state are shared across calls: the stored IRibbonUI, which Ribbon_Load must set
 * before any invalidation, and a cache holding one form per type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Includes;
using ZenteVex.Localization;
using ZenteVex.Properties;
using ZenteVex.REST;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using ZenteVex.Settings;
using ZenteVex.Sheets;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using static ZenteVex.Includes.Service;
using OfficeExcel = Microsoft.Office.Interop.Excel;

namespace ZenteVex.Menu
{
    /// <summary>
    /// Exposed to COM so Office can reach the public callbacks by name. Every callback receives an
    /// IRibbonControl and branches only on its Id string, so ids here must match the ribbon XML and
    /// the dynamic menu XML exactly.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        /// <summary>
        /// Invoked when the user confirms sign-out, before the server logout call is made. It is
        /// called through the null-conditional operator, so having no subscriber is allowed.
        /// </summary>
        public Action OnLogoutEvent;
        /// <summary>
        /// Static so that the static InvalidateControl helpers can reach the ribbon without an
        /// instance. It stays null until Ribbon_Load runs, and any invalidation before that throws.
        /// </summary>
        private static IRibbonUI _ribbon;
        /// <summary>
        /// Cache of forms created by ShowForm, with at most one instance looked up per type. Forms
        /// closed after ShowDialog are hidden rather than disposed in Windows Forms, so a cached
        /// entry can be shown again with its previous state. Entries leave the cache only through
        /// CloseForm, or when the null purge at the start of the lookup methods finds a null entry.
        /// </summary>
        private static readonly List<Form> _createdForms = new List<Form>();
        /// <summary>
        /// Sub-namespace that ShowForm(String) places between the add-in's root namespace and the
        /// form name when it builds a type name for reflection.
        /// </summary>
        private const String FormsNamespace = "Forms";
        /// <summary>
        /// Manifest resource name read by GetCustomUI. GetResourceText compares it
        /// case-insensitively with the embedded resource names.
        /// </summary>
        private const String RibbonXML = "ZenteVex.Menu.Ribbon.xml";

        /// <summary>
        /// Every control whose enabled state depends on sign-in. This is also the set that
        /// InvalidateControls refreshes. The dynamic function and template menus are included, so
        /// they grey out together with the tool window buttons while signed out. A control that is
        /// in neither this list nor the always-active list is reported as disabled.
        /// </summary>
        private static readonly List<String> listRibbonButtons = new List<String>
        {
            "authButton",
            "settingsButton",
            "aboutButton",
            "watchlistButton",
            "issueButton",
            "calcButton",
            "calendarButton",
            "indexArchiveButton",
            "issueQuotesButton",
            "tradingFloorQuotesButton",
            "bondMapsButton",
            "stockButton",
            "savedQueryButton",
            "newIssuesButton",
            "issuerReportButton",
            "buttonTradingFloors",
            "buttonRatingAgencies",
            "buttonIndices",
            "buttonMutualFunds",
            "buttonRAS",
            "buttonIFRS",
            "buttonHelp",
            "buttonFuncRecalculate",
            "buttonSupportSite",
            "buttonSupportMail",
            "dynamicMenuBonds",
            "dynamicMenuStocks",
            "dynamicMenuETF",
            "dynamicMenuCompanies",
            "dynamicMenuIndices",
            "dynamicTemplatesStatistic",
            "dynamicTemplatesPortfolio",
            "dynamicTemplatesOther",
        };

        /// <summary>
        /// Controls reported as enabled even while signed out. GetRibbonButtonEnabled checks this
        /// list before the sign-in check, so the sign-in, settings, about and support buttons
        /// always stay usable.
        /// </summary>
        private static readonly List<String> listRibbonButtonsAlwaysActive = new List<String>
        {
            "authButton",
            "settingsButton",
            "aboutButton",
            "buttonSupportSite",
            "buttonSupportMail",
        };

        /// <summary>
        /// Group ids invalidated together with the buttons, so that GetRibbonGroupImage is queried
        /// again and each group icon switches between its active and disabled variant.
        /// </summary>
        private static readonly List<String> listRibbonGroups = new List<String>
        {
            "authGroup",
            "issueGroup",
            "quotesGroup",
            "instrumentGroup",
            "indexGroup",
            "stockGroup",
            "issuerGroup",
            "groupFunctions",
            "groupTemplates",
            "directoryGroup",
            "supportGroup",
        };

        /// <summary>
        /// Maps a button id to the simple class name of the form it opens. ShowForm(String) uses
        /// that name both to find a cached instance and to build the full type name. The authButton
        /// entry is reached only while signed out, because OnRibbonButtonClick handles the
        /// signed-in case first.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonButtonsWithForm = new Dictionary<String, String>
        {
            { "authButton", "Auth" },
            { "settingsButton", "Settings" },
            { "aboutButton", "About" },
            { "issueButton", "Issue" },
            { "calcButton", "Calc" },
            { "issueQuotesButton", "IssueQuotes" },
            { "calendarButton", "Calendar" },
            { "indexArchiveButton", "IndexArchive" },
            { "tradingFloorQuotesButton", "TradingFloorQuotes" },
            { "bondMapsButton", "BondMaps" },
            { "stockButton", "Stock" },
            { "savedQueryButton", "SavedQuery" },
            { "newIssuesButton", "NewIssues" },
            { "issuerReportButton", "IssuerReport" },
            { "watchlistButton", "Watchlist" },
        };

        /// <summary>
        /// Base addresses of reference PDFs, without the language code and extension, which
        /// ShowDirectoryFile appends. The leading slash makes each path resolve from the host root
        /// of General.UriDataGalnerel, whatever path that base URI carries. The strings are built
        /// once, when the type is first used.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonButtonsWithUri = new Dictionary<String, String>
        {
            { "buttonIndices", new Uri(General.UriDataGalnerel, "/files/addin/galnerel_indices_list_").AbsoluteUri },
            { "buttonMutualFunds", new Uri(General.UriDataGalnerel, "/files/addin/mutual_funds_list_").AbsoluteUri },
            { "buttonRAS", new Uri(General.UriDataGalnerel, "/files/addin/galnerel_ras_codes_").AbsoluteUri },
            { "buttonIFRS", new Uri(General.UriDataGalnerel, "/files/addin/galnerel_ifrs_codes_").AbsoluteUri },
            { "buttonHelp", new Uri(General.UriDataGalnerel, "/files/addin/zentevex_users_guide_").AbsoluteUri },
        };

        /// <summary>
        /// Localization keys for button labels, all looked up in the "Menu" section. authButton is
        /// absent because GetRibbonButtonLabel chooses its key from the sign-in state. A control
        /// without an entry here gets an empty label.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonButtonsLabels = new Dictionary<String, String>
        {
            { "watchlistButton", "watchlist_button_label" },
            { "issueButton", "issue_button_label" },
            { "calcButton", "calc_button_label" },
            { "calendarButton", "calendar_button_label" },
            { "indexArchiveButton", "index_archive_button_label" },
            { "issueQuotesButton", "issue_quotes_button_label" },
            { "tradingFloorQuotesButton", "trading_floor_quotes_button_label" },
            { "bondMapsButton", "bond_maps_button_label" },
            { "settingsButton", "settings_button_label" },
            { "aboutButton", "about_button_label" },
            { "stockButton", "stock_button_label" },
            { "savedQueryButton", "saved_query_button_label" },
            { "newIssuesButton", "new_issues_button_label" },
            { "issuerReportButton", "issuer_report_button_label" },
            { "buttonTradingFloors", "labelButtonTradingFloors" },
            { "buttonRatingAgencies", "labelButtonRatingAgencies" },
            { "buttonIndices", "labelButtonIndices" },
            { "buttonMutualFunds", "labelButtonMutualFunds" },
            { "buttonRAS", "labelButtonRAS" },
            { "buttonIFRS", "labelButtonIFRS" },
            { "buttonHelp", "labelButtonHelp" },
            { "buttonSupportSite", "labelButtonSupportSite" },
            { "buttonSupportMail", "labelButtonSupportMail" },
            { "buttonFuncRecalculate", "labelButtonFuncRecalculate" },
        };

        /// <summary>
        /// Screentip keys, present only for the tool window buttons. Every other control receives
        /// an empty string from GetTranslationForControl.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonButtonsScreentips = new Dictionary<String, String>
        {
            { "watchlistButton", "watchlist_button_screentip" },
            { "issueButton", "issue_button_screentip" },
            { "calcButton", "calc_button_screentip" },
            { "calendarButton", "calendar_button_screentip" },
            { "indexArchiveButton", "index_archive_button_screentip" },
            { "issueQuotesButton", "issue_quotes_button_screentip" },
            { "tradingFloorQuotesButton", "trading_floor_quotes_button_screentip" },
            { "bondMapsButton", "bond_maps_button_screentip" },
            { "authButton", "auth_button_screentip" },
            { "settingsButton", "settings_button_screentip" },
            { "aboutButton", "about_button_screentip" },
            { "stockButton", "stock_button_screentip" },
            { "savedQueryButton", "saved_query_button_screentip" },
            { "newIssuesButton", "new_issues_button_screentip" },
            { "issuerReportButton", "issuer_report_button_screentip" },
        };

        /// <summary>
        /// Supertip keys for the same set of ids as the screentips. An id missing here gets an
        /// empty supertip even when it has a screentip.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonButtonsSupertips = new Dictionary<String, String>
        {
            { "watchlistButton", "watchlist_button_supertip" },
            { "issueButton", "issue_button_supertip" },
            { "calcButton", "calc_button_supertip" },
            { "calendarButton", "calendar_button_supertip" },
            { "indexArchiveButton", "index_archive_button_supertip" },
            { "issueQuotesButton", "issue_quotes_button_supertip" },
            { "tradingFloorQuotesButton", "trading_floor_quotes_button_supertip" },
            { "bondMapsButton", "bond_maps_button_supertip" },
            { "authButton", "auth_button_supertip" },
            { "settingsButton", "settings_button_supertip" },
            { "aboutButton", "about_button_supertip" },
            { "stockButton", "stock_button_supertip" },
            { "savedQueryButton", "saved_query_button_supertip" },
            { "newIssuesButton", "new_issues_button_supertip" },
            { "issuerReportButton", "issuer_report_button_supertip" },
        };

        /// <summary>
        /// Icon resource name prefixes. GetImageForControl appends "active" or "disabled" to them.
        /// For example, calcButton while signed out resolves to "menu_calc_disabled". For
        /// authButton, GetRibbonButtonImage builds the name itself on every call, so its icon
        /// follows the current sign-in state.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonButtonsIcons = new Dictionary<String, String>
        {
            { "watchlistButton", "menu_wl_" },
            { "issueButton", "menu_issue_" },
            { "calcButton", "menu_calc_" },
            { "calendarButton", "menu_datepicker_" },
            { "indexArchiveButton", "menu_arch_" },
            { "issueQuotesButton", "menu_period_" },
            { "tradingFloorQuotesButton", "menu_exch_" },
            { "bondMapsButton", "menu_map_" },
            { "authButton", ThisAddIn.IsAuthorized ? "menu_logout_" : "menu_user_" },
            { "settingsButton", "menu_settings_" },
            { "aboutButton", "menu_about_" },
            { "stockButton", "menu_stock_" },
            { "savedQueryButton", "menu_saved_query_" },
            { "newIssuesButton", "menu_new_issues_" },
            { "issuerReportButton", "menu_issuer_report_" },
            { "buttonTradingFloors", "menu_point_" },
            { "buttonRatingAgencies", "menu_point_" },
            { "buttonIndices", "menu_point_" },
            { "buttonMutualFunds", "menu_point_" },
            { "buttonRAS", "menu_point_" },
            { "buttonIFRS", "menu_point_" },
            { "buttonHelp", "menu_point_" },
            { "buttonFuncRecalculate", "menu_recalculate_" },
        };

        /// <summary>
        /// Complete resource names, used without a suffix, for the two support buttons. These
        /// buttons have no entry in the prefix table and are always enabled, so each needs only one
        /// image.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonButtonsActiveOnlyIcons = new Dictionary<String, String>
        {
            { "buttonSupportSite", "menu_support_active" },
            { "buttonSupportMail", "menu_mailing_active" },
        };

        /// <summary>
        /// Localization keys for group labels. Every id in listRibbonGroups has a key here.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonGroups = new Dictionary<String, String>
        {
            { "authGroup", "auth_group_label" },
            { "issueGroup", "issue_group_label" },
            { "quotesGroup", "quotes_group_label" },
            { "instrumentGroup", "instrument_group_label" },
            { "indexGroup", "index_group_label" },
            { "stockGroup", "stock_group_label" },
            { "issuerGroup", "issuer_group_label" },
            { "directoryGroup", "directory_group_label" },
            { "supportGroup", "support_group_label" },
            { "groupFunctions", "functions_group_label" },
            { "groupTemplates", "templates_group_label" },
        };

        /// <summary>
        /// Icon prefixes for the groups that show an image. Any group that is not listed gets a
        /// null bitmap, which shows no picture.
        /// </summary>
        private static readonly Dictionary<String, String> dicRibbonGroupsIcons = new Dictionary<String, String>
        {
            { "authGroup", "menu_user_" },
            { "issueGroup", "menu_issue_" },
            { "quotesGroup", "menu_exch_" },
            { "instrumentGroup", "menu_calc_" },
            { "indexGroup", "menu_index_" },
            { "directoryGroup", "menu_about_" },
        };

        /// <summary>
        /// Label keys for the top-level dynamic menus and for every nested menu id declared with
        /// getLabel in the XML from GetFunctionsDynamicMenu. A submenu added to that XML without a
        /// key here shows a blank header.
        /// </summary>
        private static readonly Dictionary<String, String> dicLabelsForDynamicMenuHeaders = new Dictionary<String, String>
        {
            { "dynamicMenuBonds", "dynamicMenuBondsLabel" },
            { "dynamicMenuBondsNames", "dynamicMenuBondsNamesLabel" },
            { "dynamicMenuBondsInstrumentType", "dynamicMenuBondsInstrumentTypeLabel" },
            { "dynamicMenuBondsClass", "dynamicMenuBondsClassLabel" },
            { "dynamicMenuBondsQuotes", "dynamicMenuBondsQuotesLabel" },
            { "dynamicMenuBondsFRN", "dynamicMenuBondsFRNLabel" },
            { "dynamicMenuBondsDates", "dynamicMenuBondsDatesLabel" },
            { "dynamicMenuBondsCalc", "dynamicMenuBondsCalcLabel" },
            { "dynamicMenuBondsCalcFRN", "dynamicMenuBondsCalcFRNLabel" },
            { "dynamicMenuBondsRatings", "dynamicMenuBondsRatingsLabel" },
            { "dynamicMenuBondsAmount", "dynamicMenuBondsAmountLabel" },
            { "dynamicMenuStocks", "dynamicMenuStocksLabel" },
            { "dynamicMenuStocksIdentificators", "dynamicMenuStocksIdentificatorsLabel" },
            { "dynamicMenuStocksInstrumentType", "dynamicMenuStocksInstrumentTypeLabel" },
            { "dynamicMenuStocksQuotes", "dynamicMenuStocksQuotesLabel" },
            { "dynamicMenuStocksDividends", "dynamicMenuStocksDividendsLabel" },
            { "dynamicMenuStocksParameters", "dynamicMenuStocksParametersLabel" },
            { "dynamicMenuStocksAbout", "dynamicMenuStocksAboutLabel" },
            { "dynamicMenuETF", "dynamicMenuETFLabel" },
            { "dynamicMenuETFETF", "dynamicMenuETFETFLabel" },
            { "dynamicMenuETFETFQuotes", "dynamicMenuETFETFQuotesLabel" },
            { "dynamicMenuETFETFDividends", "dynamicMenuETFETFDividendsLabel" },
            { "dynamicMenuETFETFNAV", "dynamicMenuETFETFNAVLabel" },
            { "dynamicMenuETFETFParameters", "dynamicMenuETFETFParametersLabel" },
            { "dynamicMenuETFMutualFund", "dynamicMenuETFMutualFundLabel" },
            { "dynamicMenuETFMutualFundQuotes", "dynamicMenuETFMutualFundQuotesLabel" },
            { "dynamicMenuETFMutualFundNAV", "dynamicMenuETFMutualFundNAVLabel" },
            { "dynamicMenuETFMutualFundParameters", "dynamicMenuETFMutualFundParametersLabel" },
            { "dynamicMenuETFInstrumentType", "dynamicMenuETFInstrumentTypeLabel" },
            { "dynamicMenuETFTradingFloors", "dynamicMenuETFTradingFloorsLabel" },
            { "dynamicMenuCompanies", "dynamicMenuCompaniesLabel" },
            { "dynamicMenuCompaniesAbout", "dynamicMenuCompaniesAboutLabel" },
            { "dynamicMenuCompaniesInstrumentType", "dynamicMenuCompaniesInstrumentTypeLabel" },
            { "dynamicMenuCompaniesReport", "dynamicMenuCompaniesReportLabel" },
            { "dynamicMenuCompaniesRatings", "dynamicMenuCompaniesRatingsLabel" },
            { "dynamicMenuIndices", "dynamicMenuIndicesLabel" },
        };

        /// <summary>
        /// Title keys for the separators in the function menus. Each key equals its separator id,
        /// so the localization source holds exactly one entry per separator id.
        /// </summary>
        private static readonly Dictionary<String, String> dicLabelsForDynamicMenuSeparators = new Dictionary<String, String>
        {
            { "dynamicMenuBondsSeparator0", "dynamicMenuBondsSeparator0" },
            { "dynamicMenuBondsSeparator1", "dynamicMenuBondsSeparator1" },
            { "dynamicMenuBondsSeparator2", "dynamicMenuBondsSeparator2" },
            { "dynamicMenuBondsSeparator3", "dynamicMenuBondsSeparator3" },
            { "dynamicMenuBondsSeparator4", "dynamicMenuBondsSeparator4" },
            { "dynamicMenuBondsSeparator5", "dynamicMenuBondsSeparator5" },
            { "dynamicMenuBondsSeparator6", "dynamicMenuBondsSeparator6" },
            { "dynamicMenuBondsSeparator7", "dynamicMenuBondsSeparator7" },
            { "dynamicMenuBondsSeparator8", "dynamicMenuBondsSeparator8" },
            { "dynamicMenuBondsSeparator9", "dynamicMenuBondsSeparator9" },
            { "dynamicMenuBondsSeparator10", "dynamicMenuBondsSeparator10" },
            { "dynamicMenuBondsSeparator11", "dynamicMenuBondsSeparator11" },
            { "dynamicMenuBondsSeparator12", "dynamicMenuBondsSeparator12" },
            { "dynamicMenuBondsSeparator13", "dynamicMenuBondsSeparator13" },
            { "dynamicMenuBondsSeparator14", "dynamicMenuBondsSeparator14" },
            { "dynamicMenuBondsSeparator15", "dynamicMenuBondsSeparator15" },
            { "dynamicMenuStocksSeparator1", "dynamicMenuStocksSeparator1" },
            { "dynamicMenuStocksSeparator2", "dynamicMenuStocksSeparator2" },
            { "dynamicMenuStocksSeparator3", "dynamicMenuStocksSeparator3" },
            { "dynamicMenuStocksSeparator4", "dynamicMenuStocksSeparator4" },
            { "dynamicMenuStocksSeparator5", "dynamicMenuStocksSeparator5" },
            { "dynamicMenuStocksSeparator6", "dynamicMenuStocksSeparator6" },
            { "dynamicMenuStocksSeparator7", "dynamicMenuStocksSeparator7" },
            { "dynamicMenuStocksSeparator8", "dynamicMenuStocksSeparator8" },
            { "dynamicMenuStocksSeparator9", "dynamicMenuStocksSeparator9" },
            { "dynamicMenuStocksSeparator10", "dynamicMenuStocksSeparator10" },
            { "dynamicMenuCompaniesAboutSeparator1", "dynamicMenuCompaniesAboutSeparator1" },
            { "dynamicMenuCompaniesAboutSeparator2", "dynamicMenuCompaniesAboutSeparator2" },
        };

        /// <summary>
        /// Label keys for the three template menus and for every template button id emitted by
        /// GetTemplatesDynamicMenu, covering both languages. A new template needs an entry here, in
        /// both template name and URL maps, and in the menu XML.
        /// </summary>
        private static readonly Dictionary<String, String> dicLabelsForTemplates = new Dictionary<String, String>
        {
            { "dynamicTemplatesStatistic", "templatesMenuStatisticsLabel" },
            { "dynamicTemplatesPortfolio", "templatesMenuPortfolioLabel" },
            { "dynamicTemplatesOther", "templatesMenuOtherLabel" },
            { "templatesGrowthFallLeadersRU", "templatesGrowthFallLeadersRULabel" },
            { "templatesRussiaStatsRU", "templatesRussiaStatsRULabel" },
            { "templatesBelarusStatsRU", "templatesBelarusStatsRULabel" },
            { "templatesCISStatsRU", "templatesCISStatsRULabel" },
            { "templatesEMStatsRU", "templatesEMStatsRULabel" },
            { "templatesDMStatsRU", "templatesDMStatsRULabel" },
            { "templatesEMCDSStatsRU", "templatesEMCDSStatsRULabel" },
            { "templatesMEStatsRU", "templatesMEStatsRULabel" },
            { "templatesCEEStatsRU", "templatesCEEStatsRULabel" },
            { "templatesLAStatsRU", "templatesLAStatsRULabel" },
            { "templatesAfricaStatsRU", "templatesAfricaStatsRULabel" },
            { "templatesAsiaStatsRU", "templatesAsiaStatsRULabel" },
            { "templatesChinaFinancialMarketRU", "templatesChinaFinancialMarketRULabel" },
            { "templatesIndiaFinancialMarketRU", "templatesIndiaFinancialMarketRULabel" },
            { "templatesCurrencyMonitorDashboardRU", "templatesCurrencyMonitorDashboardRULabel" },
            { "templatesSovereignBondYieldsMonitoringRU", "templatesSovereignBondYieldsMonitoringRULabel" },
            { "templatesTotalReturnPriceIndicesRU", "templatesTotalReturnPriceIndicesRULabel" },
            { "templatesPortfolioViewDemoRU", "templatesPortfolioViewDemoRULabel" },
            { "templatesBondPortfolioViewDemoRU", "templatesBondPortfolioViewDemoRULabel" },
            { "templatesPortfolioLimitsMonitoringRU", "templatesPortfolioLimitsMonitoringRULabel" },
            { "templatesExpectedPortfolioCashFlow2019RU", "templatesExpectedPortfolioCashFlow2019RULabel" },
            { "templatesCovid", "templatesCovidLabel" },
            { "templatesACIArgentineanFRN", "templatesACIArgentineanFRNLabel" },
            { "templatesCISStatsEN", "templatesCISStatsENLabel" },
            { "templatesEMStatsEN", "templatesEMStatsENLabel" },
            { "templatesDMStatsEN", "templatesDMStatsENLabel" },
            { "templatesEMCDSStatsEN", "templatesEMCDSStatsENLabel" },
            { "templatesMEStatsEN", "templatesMEStatsENLabel" },
            { "templatesCEEStatsEN", "templatesCEEStatsENLabel" },
            { "templatesLAStatsEN", "templatesLAStatsENLabel" },
            { "templatesAfricaStatsEN", "templatesAfricaStatsENLabel" },
            { "templatesAsiaStatsEN", "templatesAsiaStatsENLabel" },
            { "templatesChinaFinancialMarketEN", "templatesChinaFinancialMarketENLabel" },
            { "templatesIndiaFinancialMarketEN", "templatesIndiaFinancialMarketENLabel" },
            { "templatesCurrencyMonitorDashboardEN", "templatesCurrencyMonitorDashboardENLabel" },
            { "templatesSovereignBondYieldsMonitoringEN", "templatesSovereignBondYieldsMonitoringENLabel" },
            { "templatesPortfolioViewDemoEN", "templatesPortfolioViewDemoENLabel" },
            { "templatesBondPortfolioViewDemoEN", "templatesBondPortfolioViewDemoENLabel" },
            { "templatesPortfolioLimitsMonitoringEN", "templatesPortfolioLimitsMonitoringENLabel" },
        };

        /// <summary>
        /// Ignores ribbonID and returns the same embedded XML for every request. The result is null
        /// if no resource matches RibbonXML.
        /// </summary>
        public String GetCustomUI(String ribbonID)
        {
            return GetResourceText(RibbonXML);
        }

        /// <summary>
        /// Keeps the IRibbonUI that Office passes in, so that later changes to sign-in state or
        /// language can ask Office to query the callbacks again.
        /// </summary>
        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            _ribbon = ribbonUI;
        }

        /// <summary>
        /// Handles a click in two stages. The if-chain first picks at most one of: sign-out,
        /// opening a form, or opening a PDF. The switch below then runs for every click, so one id
        /// can trigger both stages. buttonMutualFunds relies on this: it opens the PDF in
        /// non-Russian languages and loads the data sheet in Russian.
        /// </summary>
        public void OnRibbonButtonClick(IRibbonControl control)
        {
            if (control == null) return;
            // A signed-in click on the auth button asks for confirmation. Cancel does nothing.
            // While signed out, the same button instead opens the Auth form through the dictionary
            // branch.
            if (control.Id == "authButton" && ThisAddIn.IsAuthorized) {
                if (PopupProvider.Show(MessagePopup.Load("Menu", "messageLogout_text", "messageLogout_header", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)) == DialogResult.OK) {
                    // Subscribers run first, and only then is the logout request sent through
                    // Pinger.
                    OnLogoutEvent?.Invoke();
                    new REST.Includes.Pinger().Logout();
                }
            } else if (dicRibbonButtonsWithForm != null && dicRibbonButtonsWithForm.TryGetValue(control.Id, out var formName)) {
                ShowForm(formName);
            } else if (dicRibbonButtonsWithUri != null && dicRibbonButtonsWithUri.TryGetValue(control.Id, out var fileName)) {
                // In Russian the mutual funds PDF is skipped, and the switch below fills a sheet
                // instead. Every other id from this table always opens its PDF.
                if (control.Id != "buttonMutualFunds" || Language.CurrentLanguage != ELanguage.Russian) ShowDirectoryFile(fileName);
            }

            // Only data-sheet, recalculation and support ids have cases here. Ids already handled
            // above match no case and leave the switch untouched.
            switch (control.Id) {
                case "buttonTradingFloors":
                    Logger.LogDebug("Пробуем получить список торговых бирж", groupName, appearLines: 1);
                    // The response object is discarded, so a failed request and an empty result
                    // are treated the same way by the check below.
                    List<TradingGround> lTradingGround = RestTradingGroundsLoader.LoadGlobalOnlyData(out Response _);
                    // A null or empty list shows a "no matches" notice and returns before any
                    // sheet is touched.
                    if (lTradingGround == null || lTradingGround.Count == 0) {
                        Logger.LogDebug("Список торговых бирж пуст", groupName, appearLines: 1);
                        PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                        return;
                    }

                    Logger.LogDebug("Отправляем полученные данные в лист со списком торговых площадок", groupName, appearLines: 1);

                    // Entries with ID 0 or the other fixed ID are dropped before ordering, in
                    // every language.
                    lTradingGround.RemoveAll(c => c.Id == 0 || c.Id == 593);
                    // The Russian layout is simply ascending ID, with no grouping by country.
                    if (Language.CurrentLanguage == ELanguage.Russian) {
                        lTradingGround = lTradingGround.OrderBy(c => c.Id).ToList();
                    } else {
                        foreach (TradingGround tg in lTradingGround) {
                            // These three IDs have HideCountry applied in the non-Russian layout.
                            // This happens before the split by CountryName below.
                            if (tg.Id == 4 || tg.Id == 327 || tg.Id == 328) tg.HideCountry();
                        }

                        // The non-Russian layout puts exchanges whose CountryName is exactly
                        // "Russia" at the end, each block in ID order. Example: IDs 5 (Russia), 2,
                        // 9 (Russia), 7 give the others as 2, 7, then the Russian block 5, 9, so
                        // the final order is 2, 7, 5, 9.
                        var lTradingGround_RU = lTradingGround
                                                .Where(c => c.CountryName.Equals("Russia"))
                                                .OrderBy(c => c.Id).ToList();
                        // Except has set semantics, so it also collapses duplicates as defined by
                        // TradingGround's equality. It then removes the Russian entries picked out
                        // above.
                        lTradingGround = lTradingGround
                                         .Except(lTradingGround_RU)
                                         .OrderBy(c => c.Id).ToList();
                        lTradingGround.AddRange(lTradingGround_RU);
                    }

                    // Hands the ordered list to the sheet writer. The order built above is the row
                    // order it receives.
                    ListOfTradingGrounds listOfTradingGrounds = new ListOfTradingGrounds();
                    listOfTradingGrounds.Process(lTradingGround);
                    break;
                case "buttonRatingAgencies":
                    Logger.LogDebug("Пробуем получить список рейтинговых агенств", groupName, appearLines: 1);
                    // The response is discarded here too. A null or empty list again ends with the
                    // "no matches" notice.
                    var list = RestEmitentsLoader.LoadRatingsAgenciesData(out ResponseObj _);
                    if (list == null || list.Count == 0) {
                        Logger.LogDebug("Список рейтинговых агенств пуст", groupName, appearLines: 1);
                        PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                        return;
                    }

                    Logger.LogDebug("Отправляем полученные данные в лист со списком рейтинговых агенств", groupName, appearLines: 1);

                    // Removes ID 0, three fixed agency IDs, and any agency with a null or empty
                    // scale list. Because of this, the ListOfScales accesses on the following
                    // lines never meet null.
                    list.RemoveAll(c => c.Id == 0 || c.Id == 1055 || c.Id == 1070 || c.Id == 2512 || c.ListOfScales == null || c.ListOfScales.Count == 0);
                    // Scales with ID 0 are dropped after the empty-list filter has already run. An
                    // agency whose only scales had ID 0 therefore stays in the list with an empty
                    // scale list.
                    list.ForEach(c => c.ListOfScales.RemoveAll(__ => __.Id == 0));

                    // The final agency order depends on the interface language.
                    if (Language.CurrentLanguage == ELanguage.Russian) {
                        list = list.OrderBy(c => c.Id).ToList();
                        foreach (var id in new List<Int32> { 132465, 59095, 56707, 1202 }) {
                            var ra = list.FirstOrDefault(c => c.Id == id);
                            if (ra != null) {
                                list.Remove(ra);
                                list.Insert(0, ra);
                            }
                        }
                    } else {
                        // Для английской версии аддина, у нас будет сортировка по ID, но Expert в конце
                        var expert = list.FirstOrDefault(c => c.Name.Equals("Expert RA"));
                        if (expert != null) list.Remove(expert);
                        list = list.OrderBy(c => c.Id).ToList();
                        if (expert != null) list.Add(expert);
                    }

                    // Scales inside each agency are also put in ascending ID order before the
                    // sheet is written.
                    foreach (var ra in list) {
                        ra.ListOfScales = ra.ListOfScales.OrderBy(c => c.Id).ToList();
                    }

                    ListOfRatingAgencies listOfRatingAgencies = new ListOfRatingAgencies();
                    listOfRatingAgencies.Process(list);
                    break;
                // Fund data is loaded only in Russian. In other languages this case does nothing,
                // because the PDF was already opened above.
                case "buttonMutualFunds":
                    if (Language.CurrentLanguage == ELanguage.Russian) {
                        Logger.LogDebug("Пробуем получить список инвестиционных фондов", groupName, appearLines: 1);
                        List<MutualFund> mutualFunds = RestMutualFundsLoader.LoadInvestmentFundsData(out Response _);
                        if (mutualFunds == null || mutualFunds.Count == 0) {
                            Logger.LogDebug("Список инвестиционных фондов пуст", groupName, appearLines: 1);
                            PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                            return;
                        }

                        Logger.LogDebug("Отправляем полученные данные в лист со списком инвестиционных фондов", groupName, appearLines: 1);
                        // Funds are written in ascending ID order.
                        mutualFunds = mutualFunds.OrderBy(c => c.Id).ToList();
                        ListOfMutualFunds listOfMutualFunds = new ListOfMutualFunds();
                        listOfMutualFunds.Process(mutualFunds);
                    }
                    break;
                case "buttonFuncRecalculate":
                    // Returns quietly if the host application is not available.
                    OfficeExcel.Application app = Globals.ThisAddIn.Application;
                    if (app == null) return;
                    // CalculateFullRebuild rebuilds Excel's dependency tree and recalculates every
                    // formula in all open workbooks, including cells that use the add-in's
                    // functions.
                    app.CalculateFullRebuild();
                    break;
                case "buttonSupportMail":
                    // Starting a mailto link hands the message to the system's default mail
                    // client.
                    Process.Start("mailto:addin@support.example");
                    break;
                case "buttonSupportSite":
                    // The relative path has no leading slash, so it is appended under the path of
                    // the chosen language's base URI.
                    Process.Start(new Uri(Language.CurrentLanguage == ELanguage.Russian ? General.UriGalnerelRU : General.UriGalnerelEN, "profile/support/").AbsoluteUri);
                    break;
            }
        }

        /// <summary>
        /// Inserts a worksheet function into the active cell. The clicked button's id is the
        /// function name. Excel's Function Wizard then opens so the user can fill in the arguments.
        /// </summary>
        public void OnButtonFunctionClick(IRibbonControl control)
        {
            try {
                OfficeExcel.Application excel = Globals.ThisAddIn.Application;
                // ActiveCell is null when no workbook is open, so the click does nothing in that
                // case.
                if (excel.ActiveCell == null) return;
                Dialog dialog = excel.Dialogs[XlBuiltInDialog.xlDialogFunctionWizard];
                if (dialog == null) return;
                String funcName = control.Id.Replace("019283", ""); // У двух функций во избежание проблем с генерированием пришлось добавить постфикс, убираем его тут
                // Replaces whatever the active cell held with an empty call. For example, the id
                // GalnerelCouponPeriod019283 becomes =GalnerelCouponPeriod().
                excel.ActiveCell.Formula = $"={funcName}()";
                // The wizard opens on the function just written to the active cell.
                dialog.Show();
            }
            catch (Exception exc) {
                Logger.LogError($"Динамическое меню функций:{Environment.NewLine}{exc.Message}{Environment.NewLine}{exc.StackTrace}", groupName);
            }
        }

        /// <summary>
        /// Downloads the template file for the clicked button into the temp folder and opens a new
        /// workbook based on it.
        /// </summary>
        public void OnButtonTemplateClick(IRibbonControl control)
        {
            // Both lookups return an empty string for an unknown id. The name then becomes just
            // the GUID part of the file name.
            String name = GetTemplateName(control.Id);
            String urlFileName = GetTemplateURL(control.Id);

            try {
                // Adding a GUID makes every download a new file. For example, templatesCovid gives
                // Covid_<guid>.xlsx inside the user's temp directory.
                String fileName = Path.Combine(Path.GetTempPath(), Path.ChangeExtension($"{name}_{Guid.NewGuid()}", ".xlsx"));
                Helper h = new Helper();
                h.DownloadToFile(urlFileName, fileName);
                // Passing a path to Workbooks.Add creates a new, unsaved workbook that uses the
                // downloaded file as its template.
                Globals.ThisAddIn.Application.Workbooks.Add(fileName);
            }
            catch (Exception exc) {
                Logger.LogError($"Ошибка при попытке создания шаблона \"{name}\":{Environment.NewLine}{exc.Message}", groupName);
                PopupProvider.Show(MessagePopup.Notification("error_message_template_open", "error_caption"));
            }
        }

        /// <summary>
        /// Static so other code can open reference files too. It appends the code from
        /// Language.CurrentLanguage.ToISO() and ".pdf" to the base address, so a code X turns
        /// ".../mutual_funds_list_" into ".../mutual_funds_list_X.pdf". Process.Start then lets the
        /// system open that address with its default handler.
        /// </summary>
        public static void ShowDirectoryFile(String fileName)
        {
            Logger.LogDebug("Пользователь решил посмотреть справочники площадок и индексов", groupName, appearLines: 1);
            String fileNamePostfix = Language.CurrentLanguage.ToISO();
            Process.Start(fileName + fileNamePostfix + ".pdf");
        }

        /// <summary>
        /// Returns the cached form of type T or a subclass of it, or null if there is none. It
        /// never creates a form.
        /// </summary>
        public static T GetCreatedForm<T>() where T : Form
        {
            // Null entries are purged before every lookup.
            _createdForms.RemoveAll(c => c == null);
            var form = _createdForms.FirstOrDefault(c => c is T);
            if (form != null) return form as T;
            return null;
        }

        /// <summary>
        /// Shows a single instance of T modally, owned by Excel's main window. It reuses the cached
        /// instance if one exists.
        /// </summary>
        public static void ShowForm<T>() where T : Form
        {
            _createdForms.RemoveAll(c => c == null);
            // Wraps Excel's window handle so it can be passed as the dialog owner, which keeps the
            // dialog tied to and above Excel.
            NativeWindow excelWindow = new NativeWindow();
            excelWindow.AssignHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd));
            Form currentForm = _createdForms.FirstOrDefault(c => c is T);
            if (currentForm != null) currentForm.ShowDialog(excelWindow); // show existing form
            else {
                // Created by reflection from T's full name in the executing assembly. A null
                // result means no such type exists there, and nothing is shown.
                Form form = (Form) Assembly.GetExecutingAssembly().CreateInstance(typeof(T).FullName);
                if (form == null) return;
                _createdForms.Add(form);
                form.ShowDialog(excelWindow);
            }

            // ShowDialog blocks until the form closes, so the release runs afterwards. It detaches
            // the wrapper from Excel's window without destroying that window.
            excelWindow.ReleaseHandle();
        }

        /// <summary>
        /// Same flow as the generic overload, but keyed by a name. The cache lookup matches the
        /// exact simple type name, whereas the generic overload also matches subclasses of T.
        /// </summary>
        public static void ShowForm(String formName)
        {
            _createdForms.RemoveAll(c => c == null);
            NativeWindow excelWindow = new NativeWindow();
            excelWindow.AssignHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd));
            Form currentForm = _createdForms.FirstOrDefault(c => c.GetType().Name.Equals(formName));
            if (currentForm != null) currentForm.ShowDialog(excelWindow); // show existing form
            else {
                // For example, "Auth" becomes "<namespace of ThisAddIn>.Forms.Auth". A form class
                // therefore has to live in that namespace to be found.
                String type = $"{typeof(ThisAddIn).Namespace}.{FormsNamespace}.{formName}";
                Form form = (Form) Assembly.GetExecutingAssembly().CreateInstance(type);
                if (form == null) return;
                _createdForms.Add(form);
                form.ShowDialog(excelWindow);
            }

            excelWindow.ReleaseHandle();
        }

        /// <summary>
        /// Closes every cached form of type T and removes each from the cache, so the next ShowForm
        /// call builds a fresh instance.
        /// </summary>
        public static void CloseForm<T>() where T : Form
        {
            _createdForms.RemoveAll(c => c == null);
            // The matches are copied to a separate list because the loop removes items from
            // _createdForms as it goes.
            var forms = _createdForms.Where(c => c is T).ToList();
            if (forms.Count > 0) {
                foreach (var form in forms) {
                    // Invoke is used when the form belongs to another thread, because Close must
                    // run on the form's own UI thread.
                    if (form.InvokeRequired) form.Invoke(new MethodInvoker(() => { form.Close(); }));
                    else form.Close();

                    _createdForms.Remove(form);
                }
            }
        }

        /// <summary>
        /// Hides every cached form but keeps it in the cache. Unlike the other helpers, it does not
        /// purge null entries first.
        /// </summary>
        public static void HideAllForms()
        {
            foreach (var form in _createdForms) {
                if (form.InvokeRequired) form.Invoke(new MethodInvoker(() => { form.Hide(); }));
                else form.Hide();
            }
        }

        /// <summary>
        /// Returns the "exit" or the "sign in" key for the auth button depending on sign-in state.
        /// All other ids go through the label table.
        /// </summary>
        public String GetRibbonButtonLabel(IRibbonControl control)
        {
            if (control != null && control.Id.Equals("authButton")) return LocalizationProvider.Translate("Menu", ThisAddIn.IsAuthorized ? "exit_button_label" : "auth_button_label");
            return GetTranslationForControl(dicRibbonButtonsLabels, control);
        }

        public String GetRibbonButtonScreentip(IRibbonControl control)
        {
            // Controls without a screentip key get an empty string.
            return GetTranslationForControl(dicRibbonButtonsScreentips, control);
        }

        public String GetRibbonButtonSupertip(IRibbonControl control)
        {
            // Controls without a supertip key get an empty string.
            return GetTranslationForControl(dicRibbonButtonsSupertips, control);
        }

        public String GetRibbonGroupLabel(IRibbonControl control)
        {
            // Labels come from dicRibbonGroups. An unknown group gets an empty string.
            return GetTranslationForControl(dicRibbonGroups, control);
        }

        /// <summary>
        /// buttonRAS and issuerGroup are shown only in Russian. Every other control, and a null
        /// control, is visible.
        /// </summary>
        public bool GetRibbonElementVisible(IRibbonControl control)
        {
            if (control != null) {
                if (control.Id.Equals("buttonRAS") || control.Id.Equals("issuerGroup")) return Language.CurrentLanguage == ELanguage.Russian;
            }

            return true;
        }

        public String GetFunctionsMenuHeaderLabel(IRibbonControl control)
        {
            // Named in the getLabel attributes of the function menu XML, and backed by
            // dicLabelsForDynamicMenuHeaders.
            return GetTranslationForControl(dicLabelsForDynamicMenuHeaders, control);
        }

        public String GetFunctionsMenuSeparatorLabel(IRibbonControl control)
        {
            // Named in the getTitle attributes of the separators, and backed by
            // dicLabelsForDynamicMenuSeparators.
            return GetTranslationForControl(dicLabelsForDynamicMenuSeparators, control);
        }

        public String GetTemplatesMenuLabel(IRibbonControl control)
        {
            // Named in the getLabel attributes of the template buttons and menus, and backed by
            // dicLabelsForTemplates.
            return GetTranslationForControl(dicLabelsForTemplates, control);
        }

        /// <summary>
        /// Chooses a button icon that matches both the enabled state and, for authButton, the
        /// sign-in state.
        /// </summary>
        public Bitmap GetRibbonButtonImage(IRibbonControl control)
        {
            if (control != null && control.Id == "authButton") {
                // authButton is always enabled, so its suffix is always "active". For example,
                // while signed out the name is "menu_user_active".
                String name = ThisAddIn.IsAuthorized ? "menu_logout_" : "menu_user_";
                name += GetRibbonButtonEnabled(control) ? "active" : "disabled";
                return (Bitmap) Resources.ResourceManager.GetObject(name);
            }

            // The suffix follows GetRibbonButtonEnabled. If there is no entry in the prefix table,
            // the lookup falls back to the complete names used by the support buttons.
            var bitmap = GetImageForControl(dicRibbonButtonsIcons, control, GetRibbonButtonEnabled(control) ? "active" : "disabled");
            if (bitmap == null) bitmap = GetImageForControl(dicRibbonButtonsActiveOnlyIcons, control);
            return bitmap;
        }

        public Bitmap GetRibbonGroupImage(IRibbonControl control)
        {
            // authGroup always uses its active icon, while other groups follow sign-in. Groups
            // without a prefix entry return null.
            return GetImageForControl(dicRibbonGroupsIcons, control, ThisAddIn.IsAuthorized || control.Id.Equals("authGroup") ? "active" : "disabled");
        }

        /// <summary>
        /// The rules are checked in order: always-active ids are enabled, gated ids need sign-in,
        /// and everything else is disabled.
        /// </summary>
        public bool GetRibbonButtonEnabled(IRibbonControl control)
        {
            if (control != null) {
                if (listRibbonButtonsAlwaysActive != null && listRibbonButtonsAlwaysActive.Contains(control.Id)) return true;
                if (listRibbonButtons != null && listRibbonButtons.Contains(control.Id)) {
                    if (ThisAddIn.IsAuthorized) {
                        // The watchlist additionally needs a non-zero UserContactId. With a
                        // contact id of 0 the watchlist stays disabled even when signed in.
                        if (control.Id == "watchlistButton" && ThisAddIn.UserContactId == 0) return false;
                        return true;
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the content of a dynamic menu as ribbon XML whose root is a menu element in the
        /// customUI namespace. Each button's id is the worksheet function that
        /// OnButtonFunctionClick inserts, and its label text is fixed rather than localized. Only
        /// submenu headers and separator titles go through the localization callbacks.
        /// </summary>
        public String GetFunctionsDynamicMenu(IRibbonControl control)
        {
            switch (control.Id) {
                // The GalnerelCouponPeriod and GalnerelDayCountFraction buttons appear twice in
                // this XML. The second copies carry the numeric suffix so their ids do not clash
                // with the first ones, and OnButtonFunctionClick strips that suffix before
                // inserting.
                case "dynamicMenuBonds":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
    <menu id=""dynamicMenuBondsNames"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelBondName"" label=""GalnerelBondName"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuBondsInstrumentType"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelInstrumentType"" label=""GalnerelInstrumentType"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuBondsClass"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelAmortizedBonds"" label=""GalnerelAmortizedBonds"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCbrfLombard"" label=""GalnerelCbrfLombard"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCFI"" label=""GalnerelCFI"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCouponPeriod"" label=""GalnerelCouponPeriod"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCurrency"" label=""GalnerelCurrency"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelDayCountFraction"" label=""GalnerelDayCountFraction"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelFloatingRate"" label=""GalnerelFloatingRate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelForeignBonds"" label=""GalnerelForeignBonds"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelGreenBonds"" label=""GalnerelGreenBonds"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIndexedFaceValue"" label=""GalnerelIndexedFaceValue"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelInternationalBonds"" label=""GalnerelInternationalBonds"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelLiquidity"" label=""GalnerelLiquidity"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMortgageBonds"" label=""GalnerelMortgageBonds"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPerpetual"" label=""GalnerelPerpetual"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPrivateIssue"" label=""GalnerelPrivateIssue"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelSecuritization"" label=""GalnerelSecuritization"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStructuredNote"" label=""GalnerelStructuredNote"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelSubordinatedDebt"" label=""GalnerelSubordinatedDebt"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelSukukBonds"" label=""GalnerelSukukBonds"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelConvertable"" label=""GalnerelConvertable"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStatusName"" label=""GalnerelStatusName"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCouponDescription"" label=""GalnerelCouponDescription"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelReferenceRate"" label=""GalnerelReferenceRate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMargin"" label=""GalnerelMargin"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelVariableRateType"" label=""GalnerelVariableRateType"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuBondsQuotes"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <menuSeparator id=""dynamicMenuBondsSeparator0"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelBondTradingFloorPriority"" label=""GalnerelBondTradingFloorPriority"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelBondTradingFloorsAll"" label=""GalnerelBondTradingFloorsAll"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelTradingFloorName"" label=""GalnerelTradingFloorName"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator1"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelBondLastPriceDate"" label=""GalnerelBondLastPriceDate"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator2"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelAskPrice"" label=""GalnerelAskPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelAskYTM"" label=""GalnerelAskYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelAskYTP"" label=""GalnerelAskYTP"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelBidPrice"" label=""GalnerelBidPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelBidYTM"" label=""GalnerelBidYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelBidYTP"" label=""GalnerelBidYTP"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator3"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelOpenPrice"" label=""GalnerelOpenPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelClosePrice"" label=""GalnerelClosePrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCloseYTM"" label=""GalnerelCloseYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCloseYTP"" label=""GalnerelCloseYTP"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator4"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelIndicativePrice"" label=""GalnerelIndicativePrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIndicativeYTM"" label=""GalnerelIndicativeYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIndicativeYTP"" label=""GalnerelIndicativeYTP"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIndicativeCY"" label=""GalnerelIndicativeCY"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelDuration"" label=""GalnerelDuration"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelDurationToPutCall"" label=""GalnerelDurationToPutCall"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelModifiedDurationToMaturity"" label=""GalnerelModifiedDurationToMaturity"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelModifiedDurationToPutCall"" label=""GalnerelModifiedDurationToPutCall"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelGSpread"" label=""GalnerelGSpread"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelZSpread"" label=""GalnerelZSpread"" onAction=""OnButtonFunctionClick"" />
        <menu id=""dynamicMenuBondsFRN"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelFRNDM"" label=""GalnerelFRNDM"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelFRNYTMest"" label=""GalnerelFRNYTMest"" onAction=""OnButtonFunctionClick"" />
        </menu>
        <menuSeparator id=""dynamicMenuBondsSeparator5"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelLastPrice"" label=""GalnerelLastPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelLastYTM"" label=""GalnerelLastYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelLastYTP"" label=""GalnerelLastYTP"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator6"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelMaxPrice"" label=""GalnerelMaxPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMinPrice"" label=""GalnerelMinPrice"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator7"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelOnlineAskPrice"" label=""GalnerelOnlineAskPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOnlineBidPrice"" label=""GalnerelOnlineBidPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOnlineIndicativePrice"" label=""GalnerelOnlineIndicativePrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOnlineAskYTM"" label=""GalnerelOnlineAskYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOnlineBidYTM"" label=""GalnerelOnlineBidYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOnlineIndicativeYield"" label=""GalnerelOnlineIndicativeYield"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOnlineAskYTP"" label=""GalnerelOnlineAskYTP"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOnlineBidYTP"" label=""GalnerelOnlineBidYTP"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator8"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelAdmittedPrice"" label=""GalnerelAdmittedPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelAvgPrice"" label=""GalnerelAvgPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMarketPrice"" label=""GalnerelMarketPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMarketPrice2"" label=""GalnerelMarketPrice2"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator9"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelDealsNumber"" label=""GalnerelDealsNumber"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelTradingVolume"" label=""GalnerelTradingVolume"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMeanTradingVolume"" label=""GalnerelMeanTradingVolume"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuBondsDates"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <menuSeparator id=""dynamicMenuBondsSeparator10"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelACI"" label=""GalnerelACI"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCouponDate"" label=""GalnerelCouponDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCouponRate"" label=""GalnerelCouponRate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCouponSum"" label=""GalnerelCouponSum"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCurrentCouponRate"" label=""GalnerelCurrentCouponRate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPreviousCouponDate"" label=""GalnerelPreviousCouponDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPreviousCouponRate"" label=""GalnerelPreviousCouponRate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPreviousCouponSum"" label=""GalnerelPreviousCouponSum"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCouponPeriod019283"" label=""GalnerelCouponPeriod"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelDayCountFraction019283"" label=""GalnerelDayCountFraction"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelRecordDate"" label=""GalnerelRecordDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCouponNumber"" label=""GalnerelCouponNumber"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator11"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelAmortizationDate"" label=""GalnerelAmortizationDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelAmortizationSum"" label=""GalnerelAmortizationSum"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPreviousAmortizationDate"" label=""GalnerelPreviousAmortizationDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPreviousAmortizationSum"" label=""GalnerelPreviousAmortizationSum"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMaturityDate"" label=""GalnerelMaturityDate"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator12"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelNextPutDate"" label=""GalnerelNextPutDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelNextCallDate"" label=""GalnerelNextCallDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelPutDate"" label=""GalnerelPutDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCallDate"" label=""GalnerelCallDate"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuBondsSeparator13"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelPlacementDate"" label=""GalnerelPlacementDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelRegistrationDate"" label=""GalnerelRegistrationDate"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuBondsCalc"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <menuSeparator id=""dynamicMenuBondsSeparator14"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelCalcConv"" label=""GalnerelCalcConv"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcConvToPutCall"" label=""GalnerelCalcConvToPutCall"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcCY"" label=""GalnerelCalcCY"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcDuration"" label=""GalnerelCalcDuration"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcDurationToPutCall"" label=""GalnerelCalcDurationToPutCall"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcGSpread"" label=""GalnerelCalcGSpread"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcModifiedDurationToMaturity"" label=""GalnerelCalcModifiedDurationToMaturity"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcModifiedDurationToPutCall"" label=""GalnerelCalcModifiedDurationToPutCall"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcPVBPToMaturity"" label=""GalnerelCalcPVBPToMaturity"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcPVBPToPutCall"" label=""GalnerelCalcPVBPToPutCall"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTM"" label=""GalnerelCalcYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTMnom"" label=""GalnerelCalcYTMnom"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTMsim"" label=""GalnerelCalcYTMsim"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTP"" label=""GalnerelCalcYTP"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTPnom"" label=""GalnerelCalcYTPnom"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTPsim"" label=""GalnerelCalcYTPsim"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTW"" label=""GalnerelCalcYTW"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTB"" label=""GalnerelCalcYTB"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTWdate"" label=""GalnerelCalcYTWdate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcYTBdate"" label=""GalnerelCalcYTBdate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCalcZSpread"" label=""GalnerelCalcZSpread"" onAction=""OnButtonFunctionClick"" />
        <menu id=""dynamicMenuBondsCalcFRN"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelCalcFRNDM"" label=""GalnerelCalcFRNDM"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelCalcFRNYTMest"" label=""GalnerelCalcFRNYTMest"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelCalcFRNDurationEstimated"" label=""GalnerelCalcFRNDurationEstimated"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelCalcFRNModifiedDurationEstimated"" label=""GalnerelCalcFRNModifiedDurationEstimated"" onAction=""OnButtonFunctionClick"" />
        </menu>
        <menuSeparator id=""dynamicMenuBondsSeparator15"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelCleanPriceCalcYTM"" label=""GalnerelCleanPriceCalcYTM"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelCleanPriceCalcYTP"" label=""GalnerelCleanPriceCalcYTP"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuBondsRatings"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelIssueForecast"" label=""GalnerelIssueForecast"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIssueRating"" label=""GalnerelIssueRating"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIssueRatingsACRA"" label=""GalnerelIssueRatingsACRA"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIssueRatingsExpertRA"" label=""GalnerelIssueRatingsExpertRA"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuBondsAmount"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelNominal"" label=""GalnerelNominal"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelAmount"" label=""GalnerelAmount"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIntegralMultiple"" label=""GalnerelIntegralMultiple"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelMinimumSettlementAmount"" label=""GalnerelMinimumSettlementAmount"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOutstandingFaceValue"" label=""GalnerelOutstandingFaceValue"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOutstandingFaceValueAmount"" label=""GalnerelOutstandingFaceValueAmount"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelOutstandingFaceValueIndexed"" label=""GalnerelOutstandingFaceValueIndexed"" onAction=""OnButtonFunctionClick"" />
    </menu>
</menu>";
                // Stock functions. The separators here use the stock separator ids, each of which
                // needs a title key in dicLabelsForDynamicMenuSeparators.
                case "dynamicMenuStocks":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
    <menu id=""dynamicMenuStocksIdentificators"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelStockTicker"" label=""GalnerelStockTicker"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockCFI"" label=""GalnerelStockCFI"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockWKN"" label=""GalnerelStockWKN"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockCUSIP"" label=""GalnerelStockCUSIP"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuStocksInstrumentType"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelInstrumentType"" label=""GalnerelInstrumentType"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuStocksDividends"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelStockDividendAmount"" label=""GalnerelStockDividendAmount"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockDividendCloseDate"" label=""GalnerelStockDividendCloseDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockDividendCurrency"" label=""GalnerelStockDividendCurrency"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockExdividendDate"" label=""GalnerelStockExdividendDate"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockLastDateOfPurchase"" label=""GalnerelStockLastDateOfPurchase"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuStocksQuotes"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <menuSeparator id=""dynamicMenuStocksSeparator1"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
		<button id=""GalnerelTradingFloorName"" label=""GalnerelTradingFloorName"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockMainTradingFloorName"" label=""GalnerelStockMainTradingFloorName"" onAction=""OnButtonFunctionClick"" />
		<menuSeparator id=""dynamicMenuStocksSeparator2"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
		<button id=""GalnerelStockLastTradingDate"" label=""GalnerelStockLastTradingDate"" onAction=""OnButtonFunctionClick"" />
		<menuSeparator id=""dynamicMenuStocksSeparator3"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
		<button id=""GalnerelStockAskPrice"" label=""GalnerelStockAskPrice"" onAction=""OnButtonFunctionClick"" />
		<button id=""GalnerelStockBidPrice"" label=""GalnerelStockBidPrice"" onAction=""OnButtonFunctionClick"" />
		<menuSeparator id=""dynamicMenuStocksSeparator4"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
		<button id=""GalnerelStockOpenPrice"" label=""GalnerelStockOpenPrice"" onAction=""OnButtonFunctionClick"" />
		<button id=""GalnerelStockLastPrice"" label=""GalnerelStockLastPrice"" onAction=""OnButtonFunctionClick"" />
		<button id=""GalnerelStockLegalClose"" label=""GalnerelStockLegalClose"" onAction=""OnButtonFunctionClick"" />
		<menuSeparator id=""dynamicMenuStocksSeparator5"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
		<button id=""GalnerelStockMaxPrice"" label=""GalnerelStockMaxPrice"" onAction=""OnButtonFunctionClick"" />
		<button id=""GalnerelStockMinPrice"" label=""GalnerelStockMinPrice"" onAction=""OnButtonFunctionClick"" />
		<menuSeparator id=""dynamicMenuStocksSeparator6"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
		<button id=""GalnerelStockOnlineAskPrice"" label=""GalnerelStockOnlineAskPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockOnlineBidPrice"" label=""GalnerelStockOnlineBidPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockOnlineClosePrice"" label=""GalnerelStockOnlineClosePrice"" onAction=""OnButtonFunctionClick"" />
		<menuSeparator id=""dynamicMenuStocksSeparator7"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelStockAvgPrice"" label=""GalnerelStockAvgPrice"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockMarketPrice3"" label=""GalnerelStockMarketPrice3"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuStocksSeparator8"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
		<button id=""GalnerelStockChange1D"" label=""GalnerelStockChange1D"" onAction=""OnButtonFunctionClick"" />
		<button id=""GalnerelStockChange30D"" label=""GalnerelStockChange30D"" onAction=""OnButtonFunctionClick"" />
		<button id=""GalnerelStockChange365D"" label=""GalnerelStockChange365D"" onAction=""OnButtonFunctionClick"" />
		<menuSeparator id=""dynamicMenuStocksSeparator9"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelStockCapitalization"" label=""GalnerelStockCapitalization"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockCapitalizationUSD"" label=""GalnerelStockCapitalizationUSD"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuStocksSeparator10"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelStockDealsNumber"" label=""GalnerelStockDealsNumber"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockTradingVolume"" label=""GalnerelStockTradingVolume"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuStocksParameters"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelStockName"" label=""GalnerelStockName"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockCurrency"" label=""GalnerelStockCurrency"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockNominal"" label=""GalnerelStockNominal"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockFreeFloat"" label=""GalnerelStockFreeFloat"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelBetaCoefficient"" label=""GalnerelBetaCoefficient"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuStocksAbout"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelStockEmitentCountry"" label=""GalnerelStockEmitentCountry"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockEmitentIndustry"" label=""GalnerelStockEmitentIndustry"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockEmitentName"" label=""GalnerelStockEmitentName"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockEmitentTIN"" label=""GalnerelStockEmitentTIN"" onAction=""OnButtonFunctionClick"" />
    </menu>
</menu>";
                // ETF and mutual fund functions, arranged as nested submenus. Every nested menu id
                // has a header key.
                case "dynamicMenuETF":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
    <menu id=""dynamicMenuETFETF"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <menu id=""dynamicMenuETFETFDividends"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelETFDistributionAmount"" label=""GalnerelETFDistributionAmount"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFDistributionAmountCurrency"" label=""GalnerelETFDistributionAmountCurrency"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFExdividendDate"" label=""GalnerelETFExdividendDate"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFPayableDate"" label=""GalnerelETFPayableDate"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFRecordDate"" label=""GalnerelETFRecordDate"" onAction=""OnButtonFunctionClick"" />
        </menu>
        <menu id=""dynamicMenuETFETFQuotes"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelETFHighPrice"" label=""GalnerelETFHighPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFLastPrice"" label=""GalnerelETFLastPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFLowPrice"" label=""GalnerelETFLowPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFOpenPrice"" label=""GalnerelETFOpenPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFVolume"" label=""GalnerelETFVolume"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFQuoteCurrency"" label=""GalnerelETFQuoteCurrency"" onAction=""OnButtonFunctionClick"" />
        </menu>
        <menu id=""dynamicMenuETFETFNAV"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelETFNAV"" label=""GalnerelETFNAV"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFNAVusd"" label=""GalnerelETFNAVusd"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFShare"" label=""GalnerelETFShare"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFNAVCurrency"" label=""GalnerelETFNAVCurrency"" onAction=""OnButtonFunctionClick"" />
        </menu>
        <menu id=""dynamicMenuETFETFParameters"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelETFName"" label=""GalnerelETFName"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFInvestmentCategory"" label=""GalnerelETFInvestmentCategory"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFInvestorLocations"" label=""GalnerelETFInvestorLocations"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFProvider"" label=""GalnerelETFProvider"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelETFMainTradingFloorName"" label=""GalnerelETFMainTradingFloorName"" onAction=""OnButtonFunctionClick"" />
        </menu>
    </menu>
    <menu id=""dynamicMenuETFMutualFund"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <menu id=""dynamicMenuETFMutualFundQuotes"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelMutualFundHighPrice"" label=""GalnerelMutualFundHighPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundLastPrice"" label=""GalnerelMutualFundLastPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundLowPrice"" label=""GalnerelMutualFundLowPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundOpenPrice"" label=""GalnerelMutualFundOpenPrice"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundVolume"" label=""GalnerelMutualFundVolume"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundQuoteCurrency"" label=""GalnerelMutualFundQuoteCurrency"" onAction=""OnButtonFunctionClick"" />
        </menu>
        <menu id=""dynamicMenuETFMutualFundNAV"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelMutualFundNAV"" label=""GalnerelMutualFundNAV"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundNAVusd"" label=""GalnerelMutualFundNAVusd"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundShare"" label=""GalnerelMutualFundShare"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundNAVCurrency"" label=""GalnerelMutualFundNAVCurrency"" onAction=""OnButtonFunctionClick"" />
        </menu>
        <menu id=""dynamicMenuETFMutualFundParameters"" getLabel=""GetFunctionsMenuHeaderLabel"">
            <button id=""GalnerelMutualFundName"" label=""GalnerelMutualFundName"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundInvestmentCategory"" label=""GalnerelMutualFundInvestmentCategory"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundInvestorLocations"" label=""GalnerelMutualFundInvestorLocations"" onAction=""OnButtonFunctionClick"" />
            <button id=""GalnerelMutualFundProvider"" label=""GalnerelMutualFundProvider"" onAction=""OnButtonFunctionClick"" />
        </menu>
    </menu>
    <menu id=""dynamicMenuETFInstrumentType"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelInstrumentType"" label=""GalnerelInstrumentType"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuETFTradingFloors"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelTradingFloorName"" label=""GalnerelTradingFloorName"" onAction=""OnButtonFunctionClick"" />
    </menu>
</menu>";
                // Issuer functions. The issuer part of the stock functions appears again here next
                // to the general issuer functions.
                case "dynamicMenuCompanies":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
    <menu id=""dynamicMenuCompaniesAbout"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <menuSeparator id=""dynamicMenuCompaniesAboutSeparator1"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelEmitentCountry"" label=""GalnerelEmitentCountry"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelEmitentIndustry"" label=""GalnerelEmitentIndustry"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelEmitentType"" label=""GalnerelEmitentType"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockEmitentCountry"" label=""GalnerelStockEmitentCountry"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockEmitentIndustry"" label=""GalnerelStockEmitentIndustry"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelStockEmitentName"" label=""GalnerelStockEmitentName"" onAction=""OnButtonFunctionClick"" />
        <menuSeparator id=""dynamicMenuCompaniesAboutSeparator2"" getTitle=""GetFunctionsMenuSeparatorLabel"" />
        <button id=""GalnerelEmitentLEI"" label=""GalnerelEmitentLEI"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelEmitentName"" label=""GalnerelEmitentName"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelEmitentPSRN"" label=""GalnerelEmitentPSRN"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelEmitentTIN"" label=""GalnerelEmitentTIN"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuCompaniesInstrumentType"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelInstrumentType"" label=""GalnerelInstrumentType"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuCompaniesReport"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelRAS"" label=""GalnerelRAS"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIFRS"" label=""GalnerelIFRS"" onAction=""OnButtonFunctionClick"" />
    </menu>
    <menu id=""dynamicMenuCompaniesRatings"" getLabel=""GetFunctionsMenuHeaderLabel"">
        <button id=""GalnerelIssuerRating"" label=""GalnerelIssuerRating"" onAction=""OnButtonFunctionClick"" />
        <button id=""GalnerelIssuerForecast"" label=""GalnerelIssuerForecast"" onAction=""OnButtonFunctionClick"" />
    </menu>
</menu>";
                // A flat list of index functions with no submenus or separators.
                case "dynamicMenuIndices":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
    <button id=""GalnerelIndexName"" label=""GalnerelIndexName"" onAction=""OnButtonFunctionClick"" />
    <button id=""GalnerelIndexDate"" label=""GalnerelIndexDate"" onAction=""OnButtonFunctionClick"" />
    <button id=""GalnerelIndexMeasure"" label=""GalnerelIndexMeasure"" onAction=""OnButtonFunctionClick"" />
    <button id=""GalnerelIndexValue"" label=""GalnerelIndexValue"" onAction=""OnButtonFunctionClick"" />
    <button id=""GalnerelPreviousIndexDate"" label=""GalnerelPreviousIndexDate"" onAction=""OnButtonFunctionClick"" />
    <button id=""GalnerelPreviousIndexValue"" label=""GalnerelPreviousIndexValue"" onAction=""OnButtonFunctionClick"" />
</menu>";
                // An unknown menu id yields an empty string, not XML.
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Builds the template menu content for the current interface language. Each button's id is
        /// the key for its label and for GetTemplateName and GetTemplateURL.
        /// </summary>
        public String GetTemplatesDynamicMenu(IRibbonControl control)
        {
            // Russian gets the RU button ids. Any other language falls through to the EN lists
            // after this block.
            if (Language.CurrentLanguage == ELanguage.Russian) {
                switch (control.Id) {
                    case "dynamicTemplatesStatistic":
                        return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
        <button id=""templatesGrowthFallLeadersRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesRussiaStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesBelarusStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesCISStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesEMStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesDMStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesEMCDSStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesMEStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesCEEStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesLAStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesAfricaStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesAsiaStatsRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesChinaFinancialMarketRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesIndiaFinancialMarketRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesCurrencyMonitorDashboardRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesSovereignBondYieldsMonitoringRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesTotalReturnPriceIndicesRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
</menu>";
                    case "dynamicTemplatesPortfolio":
                        return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
        <button id=""templatesPortfolioViewDemoRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesBondPortfolioViewDemoRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesPortfolioLimitsMonitoringRU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesExpectedPortfolioCashFlow2019RU"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
</menu>";
                    // The "other" templates use the same two ids in both languages.
                    case "dynamicTemplatesOther":
                        return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
        <button id=""templatesCovid"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesACIArgentineanFRN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
</menu>";
                    default:
                        return String.Empty;
                }
            }

            // Non-Russian set. It has fewer statistics and portfolio templates than the Russian
            // one.
            switch (control.Id) {
                case "dynamicTemplatesStatistic":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
        <button id=""templatesCISStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesEMStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesDMStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesEMCDSStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesMEStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesCEEStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesLAStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesAfricaStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesAsiaStatsEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesChinaFinancialMarketEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesIndiaFinancialMarketEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesCurrencyMonitorDashboardEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesSovereignBondYieldsMonitoringEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
</menu>";
                case "dynamicTemplatesPortfolio":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
        <button id=""templatesPortfolioViewDemoEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesBondPortfolioViewDemoEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesPortfolioLimitsMonitoringEN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
</menu>";
                case "dynamicTemplatesOther":
                    return @"<menu xmlns='http://schemas.microsoft.com/office/2006/01/customui'>
        <button id=""templatesCovid"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
        <button id=""templatesACIArgentineanFRN"" getLabel=""GetTemplatesMenuLabel"" onAction=""OnButtonTemplateClick"" />
</menu>";
                // An unknown menu id yields an empty string.
                default:
                    return String.Empty;
            }
        }

        #region Public static methods

        public static void InvalidateControl(String controlId)
        {
            // Makes Office query the callbacks for this control again. It throws if Ribbon_Load
            // has not yet stored the ribbon.
            _ribbon.InvalidateControl(controlId);
        }

        public static void InvalidateControls()
        {
            // Invalidates each gated control and group one at a time, so labels, icons and enabled
            // states are all queried again, for example after a sign-in change.
            listRibbonButtons.ForEach(c => { InvalidateControl(c); });
            listRibbonGroups.ForEach(c => { InvalidateControl(c); });
        }

        #endregion

        #region Private methods

        private String GetTranslationForControl(Dictionary<String, String> dic, IRibbonControl control)
        {
            // Translates through the "Menu" section. A null control, a null table or an id without
            // a key returns an empty string.
            if (dic != null && control != null && dic.TryGetValue(control.Id, out var key)) return LocalizationProvider.Translate("Menu", key);
            return String.Empty;
        }

        private Bitmap GetImageForControl(Dictionary<String, String> dic, IRibbonControl control, String postfix = "")
        {
            if (dic != null && control != null && dic.TryGetValue(control.Id, out var val)) {
                // A blank postfix leaves the stored name as it is. Otherwise it is appended, for
                // example "menu_index_" plus "active".
                if (!String.IsNullOrWhiteSpace(postfix)) val += postfix;
                // ResourceManager.GetObject returns null for a missing name, and casting that null
                // to Bitmap gives a null image rather than an error.
                return (Bitmap) Resources.ResourceManager.GetObject(val);
            }

            return null;
        }

        private static String GetResourceText(String resourceName)
        {
            // Scans every embedded resource name, compares it ordinally and case-insensitively,
            // and returns the first match read as text. If nothing matches, the result is null.
            Assembly asm = Assembly.GetExecutingAssembly();
            String[] resourceNames = asm.GetManifestResourceNames();
            for (Int32 i = 0; i < resourceNames.Length; ++i) {
                if (String.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0) {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i]))) {
                        if (resourceReader != null) return resourceReader.ReadToEnd();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gives the base of the temp file name for a template id. The RU and EN ids of the same
        /// template share one name. An unknown id returns an empty string.
        /// </summary>
        private static String GetTemplateName(String name)
        {
            switch (name) {
                case "templatesACIArgentineanFRN": return "ACIArgentineanFRN";
                case "templatesAfricaStatsRU": return "GalnerelAfricaStats";
                case "templatesAfricaStatsEN": return "GalnerelAfricaStats";
                case "templatesAsiaStatsRU": return "GalnerelAsiaStats";
                case "templatesAsiaStatsEN": return "GalnerelAsiaStats";
                case "templatesBelarusStatsRU": return "GalnerelBelarusStats";
                case "templatesBondPortfolioViewDemoRU": return "GalnerelBondPortfolioViewDemo";
                case "templatesBondPortfolioViewDemoEN": return "GalnerelBondPortfolioViewDemo";
                case "templatesCEEStatsRU": return "GalnerelCEEStats";
                case "templatesCEEStatsEN": return "GalnerelCEEStats";
                case "templatesChinaFinancialMarketRU": return "GalnerelChinaFinancialMarket";
                case "templatesChinaFinancialMarketEN": return "GalnerelChinaFinancialMarket";
                case "templatesCISStatsRU": return "GalnerelCISStats";
                case "templatesCISStatsEN": return "GalnerelCISStats";
                case "templatesCurrencyMonitorDashboardRU": return "GalnerelCurrencyMonitorDashboard";
                case "templatesCurrencyMonitorDashboardEN": return "GalnerelCurrencyMonitorDashboard";
                case "templatesDMStatsRU": return "GalnerelDMStats";
                case "templatesDMStatsEN": return "GalnerelDMStats";
                case "templatesEMCDSStatsRU": return "GalnerelEMCDSStats";
                case "templatesEMCDSStatsEN": return "GalnerelEMCDSStats";
                case "templatesEMStatsRU": return "GalnerelEMStats";
                case "templatesEMStatsEN": return "GalnerelEMStats";
                case "templatesGrowthFallLeadersRU": return "GalnerelGrowthFallLeaders";
                case "templatesIndiaFinancialMarketRU": return "GalnerelIndiaFinancialMarket";
                case "templatesIndiaFinancialMarketEN": return "GalnerelIndiaFinancialMarket";
                case "templatesLAStatsRU": return "GalnerelLAStats";
                case "templatesLAStatsEN": return "GalnerelLAStats";
                case "templatesMEStatsRU": return "GalnerelMEStats";
                case "templatesMEStatsEN": return "GalnerelMEStats";
                case "templatesPortfolioLimitsMonitoringRU": return "GalnerelPortfolioLimitsMonitoring";
                case "templatesPortfolioLimitsMonitoringEN": return "GalnerelPortfolioLimitsMonitoring";
                case "templatesPortfolioViewDemoRU": return "GalnerelPortfolioViewDemo";
                case "templatesPortfolioViewDemoEN": return "GalnerelPortfolioViewDemo";
                case "templatesRussiaStatsRU": return "GalnerelRussiaStats";
                case "templatesSovereignBondYieldsMonitoringRU": return "GalnerelSovereignBondYieldsMonitoring";
                case "templatesSovereignBondYieldsMonitoringEN": return "GalnerelSovereignBondYieldsMonitoring";
                case "templatesTotalReturnPriceIndicesRU": return "GalnerelTotalReturnPriceIndices";
                case "templatesCovid": return "Covid";
                case "templatesExpectedPortfolioCashFlow2019RU": return "Expected_portfolio_cash_flow_2019";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Gives the file code for a template id, which may differ from the name above. The RU and
        /// EN ids of a template can point to the same file. An unknown id returns an empty string
        /// before any URL is built.
        /// </summary>
        private static String GetTemplateURL(String name)
        {
            String urlCode;
            switch (name) {
                case "templatesACIArgentineanFRN": urlCode = "ACI_Argentinean_FRN"; break;
                case "templatesAfricaStatsRU": urlCode = "GalnerelAfricaStats_eng"; break;
                case "templatesAfricaStatsEN": urlCode = "GalnerelAfricaStats_eng"; break;
                case "templatesAsiaStatsRU": urlCode = "GalnerelAsiaStats_eng"; break;
                case "templatesAsiaStatsEN": urlCode = "GalnerelAsiaStats_eng"; break;
                case "templatesBelarusStatsRU": urlCode = "GalnerelBelarusStats_rus"; break;
                case "templatesBondPortfolioViewDemoRU": urlCode = "GalnerelBondPortfolioViewDemo_rus"; break;
                case "templatesBondPortfolioViewDemoEN": urlCode = "GalnerelBondPortfolioViewDemo_eng"; break;
                case "templatesCEEStatsRU": urlCode = "GalnerelCEEStats_eng"; break;
                case "templatesCEEStatsEN": urlCode = "GalnerelCEEStats_eng"; break;
                case "templatesChinaFinancialMarketRU": urlCode = "GalnerelChinaFinancialMarket"; break;
                case "templatesChinaFinancialMarketEN": urlCode = "GalnerelChinaFinancialMarket"; break;
                case "templatesCISStatsRU": urlCode = "GalnerelCISStats_eng"; break;
                case "templatesCISStatsEN": urlCode = "GalnerelCISStats_eng"; break;
                case "templatesCurrencyMonitorDashboardRU": urlCode = "GalnerelCurrencyMonitorDashboard"; break;
                case "templatesCurrencyMonitorDashboardEN": urlCode = "GalnerelCurrencyMonitorDashboard"; break;
                case "templatesDMStatsRU": urlCode = "GalnerelDMStats_eng"; break;
                case "templatesDMStatsEN": urlCode = "GalnerelDMStats_eng"; break;
                case "templatesEMCDSStatsRU": urlCode = "GalnerelEMCDSStats_eng"; break;
                case "templatesEMCDSStatsEN": urlCode = "GalnerelEMCDSStats_eng"; break;
                case "templatesEMStatsRU": urlCode = "GalnerelEMStats_eng"; break;
                case "templatesEMStatsEN": urlCode = "GalnerelEMStats_eng"; break;
                case "templatesGrowthFallLeadersRU": urlCode = "GalnerelGrowthFallLeaders_rus"; break;
                case "templatesIndiaFinancialMarketRU": urlCode = "GalnerelIndiaFinancialMarket"; break;
                case "templatesIndiaFinancialMarketEN": urlCode = "GalnerelIndiaFinancialMarket"; break;
                case "templatesLAStatsRU": urlCode = "GalnerelLAStats_eng"; break;
                case "templatesLAStatsEN": urlCode = "GalnerelLAStats_eng"; break;
                case "templatesMEStatsRU": urlCode = "GalnerelMEStats_eng"; break;
                case "templatesMEStatsEN": urlCode = "GalnerelMEStats_eng"; break;
                case "templatesPortfolioLimitsMonitoringRU": urlCode = "GalnerelPortfolioLlimitsMonitoring_rus"; break;
                case "templatesPortfolioLimitsMonitoringEN": urlCode = "GalnerelPortfolioLlimitsMonitoring_eng"; break;
                case "templatesPortfolioViewDemoRU": urlCode = "GalnerelPortfolioViewDemo_rus"; break;
                case "templatesPortfolioViewDemoEN": urlCode = "GalnerelPortfolioViewDemo_eng"; break;
                case "templatesRussiaStatsRU": urlCode = "GalnerelRussiaStats_rus"; break;
                case "templatesSovereignBondYieldsMonitoringRU": urlCode = "GalnerelSovereignBondYieldsMonitoring"; break;
                case "templatesSovereignBondYieldsMonitoringEN": urlCode = "GalnerelSovereignBondYieldsMonitoring"; break;
                case "templatesTotalReturnPriceIndicesRU": urlCode = "GalnerelTotalReturn_PriceIndices_rus"; break;
                case "templatesCovid": urlCode = "Covid"; break;
                case "templatesExpectedPortfolioCashFlow2019RU": urlCode = "Expected_portfolio_cash_flow_2019_rus"; break;
                default: return String.Empty;
            }

            // The path has no leading slash, so it resolves under the directory of
            // General.UriDataGalnerel. For example, templatesCovid gives
            // ".../files/addin/special/Covid.xlsx".
            return new Uri(General.UriDataGalnerel, $"files/addin/special/{urlCode}.xlsx").AbsoluteUri;
        }

        #endregion
    }
}
