/*
 * Holds the calculator form's interface text as key-to-text pairs in one dictionary. One method
 * writes the Russian text and the other writes the English text, both for the same set of keys.
 * Both write into the same dictionary through the indexer, so a later call replaces every entry an
 * earlier call made, and the dictionary holds one language at a time. The keys cover form labels,
 * the price-or-yield mode choices, issue parameters and the names of calculated bond measures.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class Calc
    {
        /// <summary>
        /// Created empty with each instance and filled only by the two methods below, so a lookup
        /// before either has run finds no keys. The dictionary uses the default string comparer, so
        /// keys are case-sensitive: 'form_title' and 'Form_Title' would be two different entries.
        /// </summary>
        Dictionary<string, string> _translation = new Dictionary<string, string>();
        /// <summary>
        /// Writes the Russian text for every key. Assigning through the indexer adds a missing key
        /// or overwrites an existing one, and never throws on a repeated key. Running this after
        /// FillEnglish therefore switches every entry to Russian without clearing the dictionary
        /// first.
        /// </summary>
        private void FillRussian()
        {

            _translation["form_title"] = "Калькулятор";
            _translation["form_label_calc"] = "Расчет";
            _translation["form_label_identifier"] = "ISIN, CUSIP, гос.рег.номер";
            // The mode1 keys go with price input and the mode2 keys with yield input.
            // form_label_mode1value labels a price in percent of face value without accrued
            // interest, and form_label_mode2value labels a yield in percent per year, matching the
            // 'from price' and 'from yield' radio-button texts below.
            _translation["form_label_mode1value"] = "Цена в % от номинала (без НКД)";
            _translation["form_label_mode2value"] = "Доходность в % годовых";
            _translation["form_label_date"] = "Дата расчета";
            _translation["form_radiobutton_mode1"] = "от цены";
            _translation["form_radiobutton_mode2"] = "от доходности";
            // The mode2_mode1 and mode2_mode2 keys name the two choices under the yield mode:
            // yield to maturity, or yield to the nearest put/call date.
            _translation["form_radiobutton_mode2_mode1"] = "к погашению";
            _translation["form_radiobutton_mode2_mode2"] = "к ближайшей оферте PUT/CALL";
            _translation["form_button"] = "Получить данные";
            _translation["support"] = "поддержка:";
            _translation["issue_parameters"] = "Параметры эмиссии";
            _translation["calculation_results"] = "Результаты расчетов";
            _translation["issue"] = "Эмиссия:";
            _translation["enter_identifier"] = "Введите идентификатор:";
            _translation["input_date"] = "Дата:";
            _translation["price_of_face_volume"] = "Цена в процентах от номинала (без НКД):";
            _translation["calculate"] = "Выполнить расчет:";
            // Second assignment of 'support' in this method. The indexer replaces the value set a
            // few lines above with the same text, so the entry count does not grow. If the two
            // lines ever differ, this later one is the text that remains.
            _translation["support"] = "поддержка:";
            // Lists the identifier kinds the identifier field accepts, starting with the database
            // id. The English text keeps the same order.
            _translation["comment_identifier"] = "Id в базе Galnerel, гос. регистрационный номер, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["nominal_price"] = "Номинал / мин. торговый лот";
            _translation["settlement_date"] = "Дата начала начисления купонов";
            _translation["maturity_date"] = "Дата погашения";
            _translation["emission_coupon_basis"] = "База расчета НКД и купонов";
            _translation["coupon_period"] = "Периодичность выплаты купонов";
            _translation["offert_date"] = "Дата оферты";
            _translation["date"] = "Дата";
            // The abbreviated measure names from here through acy read the same in both languages.
            // Both methods still set them, so that either call alone fills the full key set.
            _translation["ytm_eff"] = "YTM, %";
            _translation["yto_eff"] = "YTP, %";
            _translation["ytm_nom"] = "NY, %";
            _translation["yto_nom"] = "NYP, %";
            _translation["ytc"] = "YTC, %";
            _translation["nyc"] = "NYC, %";
            _translation["cy"] = "CY, %";
            _translation["acy"] = "ACY, %";
            // Clean and dirty prices each come in two forms: percent of face value and the
            // face-value currency. The Russian text marks them as чистая and грязная, and the
            // English text as excluding or including accrued interest.
            _translation["clean_price_percent"] = "P (чистая), %";
            _translation["dirty_price_percent"] = "P (грязная), %";
            _translation["clean_price_currency"] = "P (чистая), в валюте номинала";
            _translation["dirty_price_currency"] = "P (грязная), в валюте номинала";
            _translation["outstanding_nominal"] = "Непогашенный номинал";
            _translation["aci"] = "НКД";
            _translation["current_coupon_sum"] = "Сумма текущего купона";
            _translation["current_coupon_day_count"] = "Длительность текущего купона, дней";
            _translation["current_coupon_days_from_start"] = "Дней от текущего купона";
            _translation["current_coupon_days_to_end"] = "Дней до выплаты купона";
            _translation["put_call_date"] = "Дата оферты (put/call)";
            _translation["years_to_maturity"] = "Лет до погашения";
            _translation["years_to_put_call"] = "Лет до оферты";
            // Duration keys come in pairs, to maturity and to put/call, and in days and in years.
            // Every key in this block has a matching key in FillEnglish.
            _translation["duration_to_maturity_days"] = "D (к погашению), дней";
            _translation["duration_to_put_call_days"] = "D (к оферте), дней";
            _translation["duration_to_maturity_years"] = "D (к погашению), лет";
            _translation["duration_to_put_call_years"] = "D (к оферте), лет";
            _translation["modified_duration_to_maturity"] = "MD (к погашению)";
            _translation["modified_duration_to_put_call"] = "MD (к оферте)";
            _translation["pvbp_to_maturity"] = "PVBP (к погашению), в валюте номинала";
            _translation["pvbp_to_put_call"] = "PVBP (к оферте), в валюте номинала";
            _translation["convexity_to_maturity"] = "Conv (к погашению)";
            _translation["convexity_to_put_call"] = "Conv (к оферте)";
            // Of the three G-spread keys, only gspread_to_gcurve carries the curve and the unit
            // (basis points). gspread and gspread_benchmark_name are short labels with the same
            // text in both languages.
            _translation["gspread_to_gcurve"] = "G-spread (к кривой Gcurve), бп";
            _translation["gspread"] = "G-spread";
            _translation["gspread_benchmark_name"] = "G-spread BM";
            _translation["zspread_g_curve"] = "Z-spread (к кривой GCurve), б.п.";
            _translation["zspread_swap"] = "Z-spread (к кривой свопов), б.п.";
        }

        /// <summary>
        /// Writes the English text for the same keys as FillRussian, so whichever of the two runs
        /// last decides the language of every entry. A key added to only one method would keep the
        /// earlier call's text after a switch, or be absent if only the other method ran.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Calculator";
            _translation["form_label_calc"] = "Calculate";
            _translation["form_label_identifier"] = "ISIN, CUSIP, state reg. number";
            _translation["form_label_mode1value"] = "Price as % of face volume (excl.ACI)";
            _translation["form_label_mode2value"] = "Yield in % per annum";
            _translation["form_label_date"] = "Period";
            _translation["form_radiobutton_mode1"] = "from price";
            _translation["form_radiobutton_mode2"] = "from yield";
            _translation["form_radiobutton_mode2_mode1"] = "to maturity"; 
            _translation["form_radiobutton_mode2_mode2"] = "to the nearest PUT/CALL option";
            _translation["form_button"] = "Get the data";
            _translation["support"] = "support:";
            _translation["issue_parameters"] = "Issue parameters";
            _translation["calculation_results"] = "Calculation results";
            _translation["issue"] = "Issue:";
            _translation["enter_identifier"] = "Enter the identifier:";
            _translation["input_date"] = "Date:";
            _translation["price_of_face_volume"] = "Price as % of face volume (excluding ACI):";
            _translation["calculate"] = "Calculate:";
            // Repeats the 'support' assignment from above, as FillRussian does. Only the later
            // value is kept.
            _translation["support"] = "support:";
            _translation["comment_identifier"] = "Galnerel id, state registration number, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["nominal_price"] = "Nominal / Minimum Settlement Amount";
            _translation["settlement_date"] = "Interest commencement date";
            _translation["maturity_date"] = "Maturity date";
            _translation["emission_coupon_basis"] = "Day count fraction";
            _translation["coupon_period"] = "Coupon frequency";
            _translation["offert_date"] = "Date of put/call";
            _translation["date"] = "Date";
            _translation["ytm_eff"] = "YTM, %";
            _translation["yto_eff"] = "YTP, %";
            _translation["ytm_nom"] = "NY, %";
            _translation["yto_nom"] = "NYP, %";
            _translation["ytc"] = "YTC, %";
            _translation["nyc"] = "NYC, %";
            _translation["cy"] = "CY, %";
            _translation["acy"] = "ACY, %";
            // ACI is the English counterpart of НКД. The aci key, the clean and dirty price labels
            // and the face-value price labels all use it.
            _translation["clean_price_percent"] = "P (excl. ACI), %";
            _translation["dirty_price_percent"] = "P (incl. ACI), %";
            _translation["clean_price_currency"] = "P (excl. ACI), in currency of issue";
            _translation["dirty_price_currency"] = "P (incl. ACI), in currency of issue";
            _translation["outstanding_nominal"] = "Outstanding principal amount at par";
            _translation["aci"] = "ACI";
            _translation["current_coupon_sum"] = "Current coupon sum";  
            _translation["current_coupon_day_count"] = "The current coupon period, days";
            _translation["current_coupon_days_from_start"] = "Number of days elapsed in the current coupon period";
            _translation["current_coupon_days_to_end"] = "Number of days left till the next coupon payment";  
            _translation["put_call_date"] = "Date of put/call";
            _translation["years_to_maturity"] = "Years to maturity";
            _translation["years_to_put_call"] = "Years to put/call";
            _translation["duration_to_maturity_days"] = "D (to maturity), days";
            _translation["duration_to_put_call_days"] = "D (to put/call), days";
            _translation["duration_to_maturity_years"] = "D (to maturity), years";
            _translation["duration_to_put_call_years"] = "D (to put/call), years";
            _translation["modified_duration_to_maturity"] = "MD (to maturity)";
            _translation["modified_duration_to_put_call"] = "MD (to put/call)";
            _translation["pvbp_to_maturity"] = "PVBP (to maturity), in currency of issue";
            _translation["pvbp_to_put_call"] = "PVBP (to put/call), in currency of issue";
            _translation["convexity_to_maturity"] = "Conv (to maturity)";
            _translation["convexity_to_put_call"] = "Conv (to put/call)";
            // bp means basis points and corresponds to бп and б.п. in the Russian text.
            _translation["gspread_to_gcurve"] = "G-spread (to GCurve), bp";
            _translation["gspread"] = "G-spread";
            _translation["gspread_benchmark_name"] = "G-spread BM";
            _translation["zspread_g_curve"] = "Z-spread (to GCurve), bp";
            _translation["zspread_swap"] = "Z-spread (to SwapCurve), bp";
        }
    }
}
