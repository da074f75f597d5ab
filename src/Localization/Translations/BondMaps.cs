/*
 * Russian and English text for the bond map form and for the sheet and chart it produces, held in
 * one dictionary. Both fill methods write the same keys, so the one called last sets the language
 * throughout. The keys fall into groups: form controls, table column headings, chart axis titles
 * and series names, and the user_ entries.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class BondMaps
    {
        public BondMaps()
        {
        }

        private void FillRussian()
        {
            _translation["form_title"] = "Карты рынка";
            _translation["form_bondmap_radiobutton"] = "Преднастроеннная карта:";
            _translation["form_my_bondmap_radiobutton"] = "Мои карты рынка:";
            _translation["form_benchmark_radiobutton"] = "Бенчмарк на дату:";
            _translation["form_button"] = "Получить данные";
            _translation["form_load_select_error"] = "Не удалось получить список карт рынка";
            _translation["form_remove_outliers_checkBox"] = "Убрать выбросы";
            _translation["form_show_labels_checkBox"] = "Вывести названия облигаций на графике";
            _translation["form_empty_user_map_list"] = "У вас нет созданных карт рынка";
            _translation["support"] = "поддержка:";
            _translation["bondmap"] = "Карта рынка:";
            _translation["benchmark"] = "Бенчмарк:";

            _translation["currency"] = "Валюта";
            _translation["issue"] = "Бумага";
            _translation["isin"] = "ISIN";
            _translation["maturity"] = "Погашение";
            _translation["put_call"] = "Оферта (put/call)";
            _translation["stock_exchange"] = "Название биржи";
            _translation["date"] = "Дата";
            _translation["indicative_price"] = "Индикативная цена, %";
            _translation["indicative_price_type"] = "Вид индикативной цены";
            _translation["indicative_yield_type"] = "Тип доходности";
            // The two yield columns differ by target: ytm_effective is to maturity and
            // ytm_effective_offert is to the put/call date; duration and dur_to below are split
            // the same way.
            _translation["ytm_effective"] = "Доходность к погашению по инд. цене, %";
            _translation["ytm_effective_offert"] = "Доходность к оферте по инд. цене, %";
            _translation["aci"] = "НКД";
            // duration labels the table column; duration_benchmark and user_duration are separate
            // keys, so changing this text leaves them unchanged.
            _translation["duration"] = "Дюрация к погашению";
            _translation["dur_to"] = "Дюрация к оферте";

            // Axis titles for the chart of yield against duration: yield in percent on y, duration
            // in years on x.
            _translation["y_axis_title"] = "Доходность, %";
            _translation["x_axis_title"] = "Дюрация, лет";
            _translation["duration_benchmark"] = "Дюрация";
            _translation["yield_benchmark"] = "Доходность";

            // These values begin with " - ", so text placed before them needs no separator of its
            // own; e.g. a name "X" joined with this value reads "X - Доходность к погашению".
            _translation["yield_to_maturity"] = " - Доходность к погашению";
            _translation["yield_to_put_call"] = " - Доходность к оферте";
            _translation["user_ytm_effective"] = "Индикативная доходность, %";
            _translation["user_duration"] = "Дюрация к погашению/оферте, лет";
        }

        /// <summary>
        /// Same key set as FillRussian; called after it on one instance, this method replaces every
        /// Russian value.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Bond maps";
            _translation["form_bondmap_radiobutton"] = "Pre-set market map";
            _translation["form_my_bondmap_radiobutton"] = "My bond maps";
            _translation["form_benchmark_radiobutton"] = "Benchmark on date";
            _translation["form_button"] = "Get the data";
            _translation["form_load_select_error"] = "No bond map list received";
            _translation["form_remove_outliers_checkBox"] = "Remove outliers";
            _translation["form_show_labels_checkBox"] = "Show bond names on the chart";
            _translation["form_empty_user_map_list"] = "You have no created market maps";
            _translation["support"] = "support:";
            _translation["bondmap"] = "Bond map:";
            _translation["benchmark"] = "Benchmark:";

            _translation["currency"] = "Currency";
            _translation["issue"] = "Issue";
            _translation["isin"] = "ISIN";
            _translation["maturity"] = "Maturity";
            _translation["put_call"] = "Put/call";
            _translation["stock_exchange"] = "Stock exchange";
            _translation["date"] = "Date";
            _translation["indicative_price"] = "Indicative price, %";
            _translation["indicative_price_type"] = "Indicative price type";
            _translation["indicative_yield_type"] = "Yield type";
            _translation["ytm_effective"] = "YTM, effective (indicative), %";
            _translation["ytm_effective_offert"] = "YTP, effective (indicative), %";
            _translation["aci"] = "ACI ";
            _translation["duration"] = "Duration";
            _translation["dur_to"] = "Duration to put/call";

            _translation["y_axis_title"] = "Yield, %";
            _translation["x_axis_title"] = "Duration, years";
            _translation["duration_benchmark"] = "Duration";
            _translation["yield_benchmark"] = "Yield";

            // Same leading " - " as the Russian values, so both languages join to a preceding name
            // the same way.
            _translation["yield_to_maturity"] = " - Yield to Maturity";
            _translation["yield_to_put_call"] = " - Yield to Put/Call";
            _translation["user_ytm_effective"] = "Indicative yield, %";
            _translation["user_duration"] = "Duration to maturity/offert, years";
        }

        /// <summary>
        /// Per-instance dictionary that both fill methods write; nothing here removes keys.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
