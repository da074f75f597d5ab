/*
 * Holds the interface text for a bond issue information screen, in Russian and English, keyed by
 * short snake_case identifiers. The class derives from Dictionary and keeps its own private string
 * map, _translation, which is empty when an instance is built. FillRussian and FillEnglish each
 * write the same 90 keys into that map, in the same order and one language per method. Both assign
 * through the indexer, so if one runs after the other, only the later language's text remains and
 * no key is ever duplicated. Lookups must use the keys exactly as written, because the map uses
 * the default case-sensitive string comparer.
 */
using System.Collections.Generic;

namespace ZenteVex.I18N.Translations
{
    /// <summary>
    /// Key prefixes group the text by screen area. form_ keys serve the search form, block_offerts_
    /// keys serve the early redemption table and block_tap_issues_ keys serve the auctions and
    /// additional placements table. Keys without a prefix label the issue fields, the quote columns
    /// and the payment schedule.
    /// </summary>
    public class Issue : Dictionary
    {
        /// <summary>
        /// Both fill methods write into this map. It is private, so only code inside this class can
        /// read or change it. Each entry is set by indexer rather than Add, so writing a key that
        /// already exists replaces its value instead of throwing.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        /// <summary>
        /// Passes an empty string to the base constructor and does no more, so _translation holds
        /// no entries until one of the fill methods runs.
        /// </summary>
        public Issue() : base("")
        {

        }

        /// <summary>
        /// Writes the Russian value for every key. Because FillEnglish writes exactly the same
        /// keys, running this method after it replaces every English value, and running it twice
        /// just rewrites identical text.
        /// </summary>
        private void FillRussian()
        {
            _translation["form_title"]                          = "Информация по эмиссии";
            // The identifier kinds listed here should match the English label and the
            // comment_identifier text below. All three describe the same search field and are
            // edited separately.
            _translation["form_label_identifier"]               = "Название, ISIN, CUSIP, гос.рег.номер:";
            _translation["form_button_find_emission"]           = "Поиск эмиссии";
            _translation["form_button_get_data"]                = "Получить данные";
            _translation["form_button_view"]                    = "Посмотреть эмиссию на сайте";
            _translation["form_message_specify_id"]             = "Пожалуйста, укажите идентификатор бумаги";
            _translation["form_message_not_found"]              = "Бумага в базе не найдена";
            // The 1000 limit exists only inside this message. Nothing in this class enforces it,
            // so if the search limit changes elsewhere, this text and its English twin have to be
            // edited by hand.
            _translation["form_message_found_more_1000"] = "Найдено более 1000 записей. Пожалуйста, уточните параметры поиска";
            _translation["identifier"]                          = "Идентификатор:";
            _translation["issue"]                               = "Эмиссия:";
            _translation["support"]                             = "поддержка:";
            // Lists every identifier kind the search accepts, including the Galnerel id, which the
            // form_label_identifier text above leaves out.
            _translation["comment_identifier"]                  = "Id в базе Galnerel, гос. регистрационный номер, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["issue_information"]                   = "Информация по эмиссии";
            // This value is identical in both languages, as are the ISIN and CUSIP keys further
            // down. It is still set in each method, so the key exists whichever language was
            // filled.
            _translation["galnerel_valuation"]                    = "Galnerel Valuation";
            _translation["stock_exchange_quotes"]               = "Биржевые и внебиржевые котировки";
            _translation["market_quotes"]                       = "Котировки участников рынка";
            _translation["payment_schedule"]                    = "График выплат";
            _translation["status"]                              = "Статус";
            _translation["issuer"]                              = "Заемщик";
            _translation["issue_type"]                          = "Вид долговых обязательств";
            _translation["currency"]                            = "Валюта эмиссии";
            _translation["nominal_price"]                       = "Номинал/минимальный торговый лот";
            _translation["eurobond_nominal"]                    = "Номинал (еврооблигации)";
            _translation["outstanding_principal_amount"]        = "Непогашенный номинал";
            _translation["announced_volume_new"]                = "Анонсированный объем";
            _translation["placed_volume_new"]                   = "Объем эмиссии";
            _translation["outstanding_volume"]                  = "Объем в обращении";
            _translation["outstanding_value_amount"]            = "Объем по непогашенному номиналу";
            _translation["day_count_fraction"]                  = "Метод расчета НКД";
            // The rating agency names are part of the label text. A different set of agencies in
            // the displayed data would need this string and the English one changed together.
            _translation["issue_ratings"]                       = "Рейтинги эмиссии (АКРА / Эксперт РА)";            
            _translation["listing"]                             = "Листинг";
            _translation["cbr_lombard_list"]                    = "Дата включения в ломбардный список";
            _translation["state_registration_number_program"]   = "Номер программы облигаций";
            _translation["state_registration_number"]           = "Гос. регистрационный номер";
            _translation["registration_date"]                   = "Дата регистрации";
            // The 144A keys end in an upper-case A while the RegS keys are all lower case. With
            // the default case-sensitive comparer, a lookup for isin_144a or cusip_144a finds
            // nothing.
            _translation["isin_regs"] = "ISIN RegS";
            _translation["isin_144A"] = "ISIN 144A";
            _translation["cusip_regs"] = "CUSIP RegS";
            _translation["cusip_144A"] = "CUSIP 144A";
            _translation["end_of_placement"]                    = "Дата окончания размещения";
            _translation["interest_commencement_date"]          = "Дата начала начисления купонов";
            _translation["maturity_date"]                       = "Дата погашения";
            _translation["nearest_call_option_date"]            = "Ближайшая оферта (call)";
            _translation["nearest_put_option_date"]             = "Ближайшая оферта (put)";
            _translation["trading_floor"]                       = "Торговая площадка";
            // The UTC+3 offset is fixed text inside the label and is not computed from any time
            // zone.
            _translation["date_and_time"]                       = "Дата и время (UTC+3)";
            _translation["bid"]                                 = "Bid, %";
            _translation["ask"]                                 = "Ask, %";
            _translation["ytm_bid"]                             = "Дох-ть Bid, %";
            _translation["ytm_ask"]                             = "Дох-ть Ask, %";
            _translation["last"]                                = "Last, %";
            _translation["ytm_last"]                            = "Дох-ть Last, %";
            _translation["indicative_price"]                    = "Индик. цена, %";
            _translation["ytm_indicative"]                      = "Дох-ть по инд.цене, %";
            _translation["market_participant"]                  = "Участник рынка";
            _translation["coupon_date"]                         = "Дата окончания купона";
            _translation["actual_payment_date"]                 = "Дата фактической выплаты";
            _translation["record_date_of_holders"]              = "Дата фиксации списка держателей";
            _translation["coupon"]                              = "Ставка купона, %\u00A0годовых";
            _translation["coupon_size"]                         = "Сумма купона";
            _translation["redemption_principal"]                = "Погашение номинала";
            // Starts the block_offerts_ group, which holds the header and column titles for the
            // early redemption terms table.
            _translation["block_offerts_header"]                = "Условия досрочного выкупа";
            _translation["block_offerts_date"]                  = "Дата";
            _translation["block_offerts_period"]                = "Период предъявления к выкупу";
            _translation["block_offerts_offert_type"]           = "Тип оферты";
            _translation["block_offerts_option_type"]           = "Тип опциона";
            _translation["block_offerts_spread"]                = "Спрэд к бенчмарку, б.п.";
            _translation["block_offerts_until_date"]            = "Окончание срока действия";
            _translation["block_offerts_price"]                 = "Цена, %";
            _translation["block_offerts_amount"]                = "Выкупленный объем по номиналу, млн";
            _translation["block_offerts_info"]                  = "Дополнительная информация";
            // These two short words frame the option exercise period, as in from one date to
            // another. They contain no spaces, so whatever joins them to dates must add the
            // spacing.
            _translation["block_offerts_from"]                  = "с";
            _translation["block_offerts_to"]                    = "по";
            // This message and the caption on the next line form a pair, the body and the title of
            // the same warning.
            _translation["emission_not_found"]                  = "Бумага не найдена в базе Galnerel.";
            _translation["emission_not_found_caption"]          = "Предупреждение";
            // Starts the block_tap_issues_ group, which holds the header and column titles for the
            // auctions and additional placements table.
            _translation["block_tap_issues_header"]             = "Аукционы и доразмещения";
            _translation["block_tap_issues_date"]               = "Дата";
            _translation["block_tap_issues_book"]               = "Книга заявок";
            _translation["block_tap_issues_type"]               = "Тип";
            _translation["block_tap_issues_status"]             = "Статус";
            _translation["block_tap_issues_offer"]              = "Предложение, млн";
            _translation["block_tap_issues_bids"]               = "Спрос, млн";
            _translation["block_tap_issues_placement"]          = "Размещение / выкуп, млн";
            _translation["block_tap_issues_duration"]           = "Дюрация при размещении";
            // The hyphen in cut-off makes this the only key in either method that is not plain
            // snake_case. It must be spelled with the hyphen when it is looked up.
            _translation["block_tap_issues_cut-off_price"]      = "Цена отсечения (доходность), %";
            _translation["block_tap_issues_average_price"]      = "Средневзв. цена (доходность), %";
            _translation["block_tap_issues_placed_amount"]      = "Доля размещения, %";
            _translation["block_tap_issues_participants"]       = "Участники сделки";
            _translation["block_tap_issues_isin"]               = "ISIN доразмещения";
            _translation["block_tap_issues_info"]               = "Дополнительная информация";
        }

        /// <summary>
        /// Writes the English value for the same 90 keys that FillRussian sets. Running it after
        /// FillRussian replaces every Russian value, so whichever fill method runs last decides the
        /// language of the whole map.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"]                          = "Issue information";
            _translation["form_label_identifier"]               = "Name, ISIN, CUSIP, state reg. number:";
            _translation["form_button_find_emission"]           = "Bond search";
            _translation["form_button_get_data"]                = "Get the data";
            _translation["form_button_view"]                    = "View the issue on the site";
            _translation["form_message_specify_id"]             = "Please, specify identifier";
            _translation["form_message_not_found"]              = "Issue is not found in the database";
            // The English text writes the limit as 1,000 with a thousands separator, while the
            // Russian text writes 1000.
            _translation["form_message_found_more_1000"]        = "More than 1,000 results found. Please, specify search options";
            _translation["identifier"]                          = "Identifier:";
            _translation["issue"]                               = "Issue:";
            _translation["support"]                             = "support:";
            _translation["comment_identifier"]                  = "Galnerel id, state registration number, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["issue_information"]                   = "Issue information";
            // Kept identical to the Russian value so the brand label reads the same in both
            // languages.
            _translation["galnerel_valuation"]                    = "Galnerel Valuation";
            _translation["stock_exchange_quotes"]               = "Stock exchange and OTC quotes";
            _translation["market_quotes"]                       = "Bond quotes by market participants";
            _translation["payment_schedule"]                    = "Payment schedule";
            _translation["status"]                              = "Status";
            _translation["issuer"]                              = "Issuer";
            _translation["issue_type"]                          = "Issue type";
            _translation["currency"]                            = "Currency";
            _translation["nominal_price"]                       = "Nominal / Minimum Settlement Amount";
            _translation["eurobond_nominal"]                    = "Nominal (eurobonds)";
            _translation["outstanding_principal_amount"]        = "Outstanding principal amount";
            _translation["announced_volume_new"]                = "Announced amount";
            _translation["placed_volume_new"]                   = "Amount";
            _translation["outstanding_volume"]                  = "Outstanding amount";
            _translation["outstanding_value_amount"]            = "Outstanding face value amount";
            _translation["day_count_fraction"]                  = "Day count fraction";
            // The agency names are written in their English forms here, so a change to the rated
            // agencies must touch both methods.
            _translation["issue_ratings"]                       = "Issue ratings (ACRA / Expert RA)";
            _translation["listing"]                             = "Listing";
            _translation["cbr_lombard_list"]                    = "CBR Lombard list (date of inclusion)";
            _translation["state_registration_number_program"]   = "State registration number of program";
            _translation["state_registration_number"]           = "State registration number";
            _translation["registration_date"]                   = "Registration date";
            _translation["isin_regs"] = "ISIN RegS";
            _translation["isin_144A"] = "ISIN 144A";
            _translation["cusip_regs"] = "CUSIP RegS";
            _translation["cusip_144A"] = "CUSIP 144A";
            _translation["end_of_placement"]                    = "End of placement";
            _translation["interest_commencement_date"]          = "Interest commencement date";
            // The English text is a single word, while the Russian text spells out the full
            // maturity date.
            _translation["maturity_date"]                       = "Maturity";
            _translation["nearest_call_option_date"]            = "Nearest call-option date";
            _translation["nearest_put_option_date"]             = "Nearest put-option date";
            _translation["trading_floor"]                       = "Trading floor";
            // Carries the same fixed UTC+3 offset as the Russian label. Both strings need editing
            // together if the displayed times change zone.
            _translation["date_and_time"]                       = "Date and time (UTC+3)";
            _translation["bid"]                                 = "Bid, %";
            _translation["ask"]                                 = "Ask, %";
            _translation["ytm_bid"]                             = "YTM (bid), %";
            _translation["ytm_ask"]                             = "YTM (ask), %";
            _translation["last"]                                = "Last, %";
            _translation["ytm_last"]                            = "YTM (last), %";
            _translation["indicative_price"]                    = "Indicative price, %";
            _translation["ytm_indicative"]                      = "YTM (indicative), %";
            _translation["market_participant"]                  = "Market participant";
            _translation["coupon_date"]                         = "Coupon date";
            _translation["actual_payment_date"]                 = "Actual payment date";
            _translation["record_date_of_holders"]              = "Record date of the holders";
            // This value has no per annum wording and no non-breaking space, unlike the Russian
            // text for the same key.
            _translation["coupon"]                              = "Coupon, %";
            _translation["coupon_size"]                         = "Coupon size";
            _translation["redemption_principal"]                = "Redemption of principal";
            _translation["block_offerts_header"]                = "Early redemption terms";
            _translation["block_offerts_date"]                  = "Date";
            _translation["block_offerts_period"]                = "Option exercise period";
            // Offert type uses the same term as the block_offerts_ key prefix.
            _translation["block_offerts_offert_type"]           = "Offert type";
            _translation["block_offerts_option_type"]           = "Option type";
            _translation["block_offerts_spread"]                = "Benchmark spread, b.p.";
            _translation["block_offerts_until_date"]            = "Until date";
            _translation["block_offerts_price"]                 = "Price, %";
            _translation["block_offerts_amount"]                = "Repurchased amount at par, mln";
            _translation["block_offerts_info"]                  = "Additional information";
            _translation["block_offerts_from"]                  = "from";
            _translation["block_offerts_to"]                    = "to";
            // The English message does not name the database, while the Russian one does. Both are
            // shown with the caption stored under emission_not_found_caption.
            _translation["emission_not_found"]                  = "There is no issue with the same identifier.";
            _translation["emission_not_found_caption"]          = "Warning";
            _translation["block_tap_issues_header"]             = "Auctions and additional placements";
            _translation["block_tap_issues_date"]               = "Date";
            _translation["block_tap_issues_book"]               = "Application book";
            _translation["block_tap_issues_type"]               = "Deal type";
            _translation["block_tap_issues_status"]             = "Status";
            _translation["block_tap_issues_offer"]              = "Offer, m";
            _translation["block_tap_issues_bids"]               = "Bids, m";
            _translation["block_tap_issues_placement"]          = "Placement / buy-back, m";
            // This column header has its Russian counterpart under the same key,
            // block_tap_issues_duration.
            _translation["block_tap_issues_duration"]           = "Settlement duration";
            _translation["block_tap_issues_cut-off_price"]      = "Cut-off price (Yield), %";
            _translation["block_tap_issues_average_price"]      = "Weighted average price (yield), %";
            _translation["block_tap_issues_placed_amount"]      = "Placed amount, %";
            _translation["block_tap_issues_participants"]       = "Placement participants";
            // Labels the separate ISIN assigned to an additional placement, distinct from the
            // issue's own ISIN keys above.
            _translation["block_tap_issues_isin"]               = "Tap Issue ISIN";
            // Closes the English set. Any new key added to FillRussian needs a matching line here,
            // or lookups for it will fail once English has been filled.
            _translation["block_tap_issues_info"]               = "Additional information";
        }
    }
}
