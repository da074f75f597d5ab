/*
 * Russian and English text for the new issues form and for the columns of its result table, all in
 * one dictionary keyed by short names. Both fill methods write the same set of keys, so a lookup
 * that works after one also works after the other, and the later call wins on every key. Some keys
 * match SavedQuery in meaning but not in name, such as outstanding_volume here against
 * outstanding_amount there, so a key copied from that table may not exist in this one.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class NewIssues
    {
        public NewIssues()
        {
        }

        private void FillRussian()
        {
            _translation["form_title"] = "Новые выпуски";
            _translation["form_button"] = "Получить данные";
            _translation["form_region"] = "Регион:";
            _translation["form_choose_all"] = "Выбрать все";
            _translation["form_kind"] = "Тип эмиссии:";
            _translation["form_bond"] = "Облигации";
            _translation["form_eurobonds"] = "Еврооблигации";
            _translation["form_no_region_chosen"] = "Пожалуйста, укажите регион";
            _translation["form_no_country_chosen"] = "Пожалуйста, укажите страну";

            _translation["support"] = "поддержка:";
            _translation["period"] = "Период:";
            _translation["countries"] = "Страны:";
            _translation["kinds"] = "Типы эмиссии:";
            // A fixed string, not built from form_eurobonds and form_bond, so renaming either kind
            // leaves this text unchanged; it lists the eurobond kind first, then the bond kind,
            // each ending in a semicolon.
            _translation["kinds_all_checked"] = "Еврооблигации; Облигации;";
            _translation["end_of_placement"] = "Дата окончания размещения";
            _translation["issue"] = "Бумага";
            _translation["country"] = "Страна";
            _translation["issuer"] = "Эмитент";
            _translation["sector"] = "Сектор";
            _translation["industry"] = "Отрасль";
            _translation["currency"] = "Валюта";
            _translation["issue_status"] = "Статус эмиссии";
            _translation["issue_kind"] = "Тип эмиссии";
            // Every column key here also appears in FillEnglish, because a missing key throws on
            // read rather than falling back to another language.
            _translation["current_coupon_rate"] = "Текущая ставка купона, %";
            _translation["coupon_frequency"] = "Периодичность выплаты купонов";
            // The key ends in _new although its text is a plain announced amount; callers must use
            // this exact spelling, since lookup is ordinal and case-sensitive.
            _translation["announced_volume_new"] = "Анонсированный объем";
            _translation["issue_amount"] = "Объем эмиссии";
            _translation["outstanding_volume"] = "Объем в обращении";
            _translation["nominal_settlement_amount"] = "Номинал / минимальный торговый лот";
            _translation["maturity_date"] = "Дата погашения";
            _translation["nearest_put_date"] = "Дата оферты (put)";
            _translation["nearest_call_date"] = "Дата оферты (call)";
            _translation["isin"] = "ISIN";
            _translation["isin_144a"] = "ISIN 144A";
            _translation["state_reg_number"] = "Регистрационный номер";
            _translation["cusip_regs"] = "CUSIP RegS";
            _translation["cusip_144a"] = "CUSIP 144A";
            _translation["initial_issue_price"] = "Цена первичного размещения";
            _translation["yield_at_pricing"] = "Доходность первичного размещения";
            _translation["agents"] = "Агенты по размещению";
        }


        private void FillEnglish()
        {
            _translation["form_title"] = "New issues";
            _translation["form_button"] = "Get the data";
            _translation["form_region"] = "Region:";
            _translation["form_choose_all"] = "Choose all";
            _translation["form_kind"] = "Issue kind:";
            // The English labels say Domestic and International where the Russian ones say bonds
            // and eurobonds; kinds_all_checked below repeats these two words and must be edited
            // with them.
            _translation["form_bond"] = "Domestic";
            _translation["form_eurobonds"] = "International";
            _translation["form_no_region_chosen"] = "Choose the region, please";
            _translation["form_no_country_chosen"] = "Choose the country, please";

            _translation["support"] = "support:";
            _translation["period"] = "Period:";
            _translation["countries"] = "Countries:";
            _translation["kinds"] = "Issue kinds:";
            // Same order as the Russian text: the eurobond kind first, then the bond kind.
            _translation["kinds_all_checked"] = "International; Domestic;";
            _translation["end_of_placement"] = "End of placement";
            _translation["issue"] = "Issue";
            _translation["country"] = "Country";
            _translation["issuer"] = "Issuer";
            _translation["sector"] = "Sector";
            _translation["industry"] = "Industry";
            _translation["currency"] = "Currency";
            _translation["issue_status"] = "Issue status";
            _translation["issue_kind"] = "Issue kind";
            _translation["current_coupon_rate"] = "Current coupon rate, %";
            _translation["coupon_frequency"] = "Coupon frequency";
            _translation["announced_volume_new"] = "Announced amount";
            _translation["issue_amount"] = "Issue amount";
            _translation["outstanding_volume"] = "Outstanding amount";
            _translation["nominal_settlement_amount"] = "Nominal / minimum Settlement Amount";
            _translation["maturity_date"] = "Maturity date";
            _translation["nearest_put_date"] = "Nearest put-option date";
            _translation["nearest_call_date"] = "Nearest call-option date";
            _translation["isin"] = "ISIN";
            _translation["isin_144a"] = "ISIN 144A";
            _translation["state_reg_number"] = "State reg number";
            _translation["cusip_regs"] = "CUSIP RegS";
            _translation["cusip_144a"] = "CUSIP 144A";
            _translation["initial_issue_price"] = "Initial issue price";
            _translation["yield_at_pricing"] = "Yield at pricing";
            _translation["agents"] = "Issue managers";
        }

        /// <summary>
        /// Both fill methods write here; the indexer adds keys on the first fill and overwrites
        /// them on a second.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
