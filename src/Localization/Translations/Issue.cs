/*
 * Holds the Russian and English display texts for the issue-information dialog as key/value pairs
 * in one string dictionary. FillRussian and FillEnglish write the same set of keys, in the same
 * order, into the shared _translation field. Each write uses the indexer, so a key that already
 * exists is overwritten and never raises a duplicate-key error. Whichever fill method runs last
 * sets every entry, so calling one and then the other leaves the dictionary fully in the second
 * language. Lookups must use the exact key strings written here.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    /// <summary>
    /// Keeps one language's worth of texts at a time in _translation; there is no per-language
    /// storage, so switching languages means refilling the same dictionary.
    /// </summary>
    public class Issue
    {
        /// <summary>
        /// Built by the field initializer, so it exists before any constructor body or fill method
        /// touches it. Being readonly fixes only the reference; the fill methods still add and
        /// replace entries. The default comparer is case-sensitive and ordinal, so "isin_144A" and
        /// "isin_144a" would be different keys.
        /// </summary>
        private readonly Dictionary<string, string> _translation = new Dictionary<string, string>();

        /// <summary>
        /// Assigns every key its Russian text. Existing entries are replaced in place, so running
        /// it after FillEnglish switches all texts back to Russian with no clearing step needed.
        /// Any key added here needs a matching assignment in FillEnglish, or that key keeps the
        /// text of whichever language last set it.
        /// </summary>
        private void FillRussian()
        {
            // Texts for the search form itself: title, identifier prompt, buttons and the messages
            // shown for an empty identifier, no match or too many matches.
            _translation["form_title"]                          = "Информация по эмиссии";
            // The prompt lists the kinds of identifier the search accepts (name, ISIN, CUSIP,
            // state registration number). The English text lists the same kinds, so both should
            // change together.
            _translation["form_label_identifier"]               = "Название, ISIN, CUSIP, гос.рег.номер:";
            _translation["form_button_find_emission"]           = "Поиск эмиссии";
            _translation["form_button_get_data"]                = "Получить данные";
            _translation["form_button_view"]                    = "Посмотреть эмиссию на сайте";
            _translation["form_message_specify_id"]             = "Пожалуйста, укажите идентификатор бумаги";
            _translation["form_message_not_found"]              = "Бумага в базе не найдена";
            // The figure 1000 is part of the literal text in both languages and is not computed.
            // If the result limit is ever changed, both strings must be edited by hand.
            _translation["form_message_found_more_1000"]        = "Найдено более 1000 записей. Пожалуйста, уточните параметры поиска";
            _translation["identifier"]                          = "Идентификатор:";
            _translation["issue"]                               = "Эмиссия:";
            _translation["support"]                             = "поддержка:";
            // Lists the six identifier kinds in the same order as the English entry. Unlike the
            // identifier texts in the quotes dialog, it has no embedded line break, so it stays on
            // one line.
            _translation["comment_identifier"]                  = "Id в базе Galnerel, гос. регистрационный номер, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["issue_information"]                   = "Информация по эмиссии";
            // This value is the same in both languages because the label is a product name and is
            // not translated.
            _translation["galnerel_valuation"]                    = "Galnerel Valuation";
            // Titles for the data sections the dialog can request: issue information, the
            // valuation and the exchange and OTC quotes.
            _translation["stock_exchange_quotes"]               = "Биржевые и внебиржевые котировки";
            
            // From here on the keys label the fields of the issue's terms, followed by the table
            // blocks. Keys without a block prefix are single attributes; the "block_" prefixes
            // group the column headers of each table.
            _translation["status"]                                          = "Статус";
            _translation["issuer"]                                          = "Заемщик";
            _translation["issue_type"]                                      = "Вид долговых обязательств";
            _translation["currency"]                                        = "Валюта эмиссии";
            _translation["nominal_price"]                                   = "Номинал/минимальный торговый лот";
            _translation["eurobond_nominal"]                                = "Номинал (еврооблигации)";
            _translation["outstanding_principal_amount"]                    = "Непогашенный номинал";
            _translation["announced_volume_new"]                            = "Анонсированный объем";
            _translation["placed_volume_new"]                               = "Объем эмиссии";
            _translation["outstanding_volume"]                              = "Объем в обращении";
            _translation["outstanding_value_amount"]                        = "Объем по непогашенному номиналу";
            _translation["day_count_fraction"]                              = "Метод расчета НКД";
            // The two rating agencies in parentheses are fixed text in both languages, so any
            // change to the agencies shown needs both strings edited.
            _translation["issue_ratings"]                                   = "Рейтинги эмиссии (АКРА / Эксперт РА)";
            _translation["listing"]                                         = "Листинг";
            _translation["cbr_lombard_list"]                                = "Дата включения в ломбардный список";
            _translation["state_registration_number_program"]               = "Номер программы облигаций";
            _translation["state_registration_number"]                       = "Гос. регистрационный номер";
            _translation["registration_date"]                               = "Дата регистрации";
            // The 144A keys end in a capital "A", unlike the otherwise lowercase keys, so a lookup
            // must match that case exactly.
            _translation["isin_regs"]                                       = "ISIN RegS";
            _translation["isin_144A"]                                       = "ISIN 144A";
            _translation["cusip_regs"]                                      = "CUSIP RegS";
            _translation["cusip_144A"]                                      = "CUSIP 144A";
            _translation["end_of_placement"]                                = "Дата окончания размещения";
            _translation["interest_commencement_date"]                      = "Дата начала начисления купонов";
            _translation["maturity_date"]                                   = "Дата погашения";
            // The call and put offer dates use separate keys, so either one can be shown without
            // the other.
            _translation["nearest_call_option_date"]                        = "Ближайшая оферта (call)";
            _translation["nearest_put_option_date"]                         = "Ближайшая оферта (put)";
            _translation["trading_floor"]                                   = "Торговая площадка";
            // The time zone is part of the label text only. Nothing here converts timestamps, so
            // the label is correct only as long as the times shown are in that zone.
            _translation["date_and_time"]                                   = "Дата и время (UTC+3)";
            // The bid, ask and last price labels are identical in both languages. Only their yield
            // counterparts are translated; every value here is labelled as a percentage.
            _translation["bid"]                                             = "Bid, %";
            _translation["ask"]                                             = "Ask, %";
            _translation["ytm_bid"]                                         = "Дох-ть Bid, %";
            _translation["ytm_ask"]                                         = "Дох-ть Ask, %";
            _translation["last"]                                            = "Last, %";
            _translation["ytm_last"]                                        = "Дох-ть Last, %";
            _translation["indicative_price"]                                = "Индик. цена, %";
            _translation["ytm_indicative"]                                  = "Дох-ть по инд.цене, %";
            // Heading and column label for the table of quotes from individual market
            // participants.
            _translation["block_mpquotes_market_quotes"]                    = "Котировки участников рынка";
            _translation["block_mpquotes_market_participant"]               = "Участник рынка";
            // Column headers for the payment schedule table: coupon end date, actual payment date,
            // record date, rate, coupon amount and principal redemption.
            _translation["block_flow_payment_schedule"]                     = "График выплат";
            _translation["block_flow_coupon_date"]                          = "Дата окончания купона";
            _translation["block_flow_actual_payment_date"]                  = "Дата фактической выплаты";
            _translation["block_flow_record_date_of_holders"]               = "Дата фиксации списка держателей";
            _translation["block_flow_coupon"]                               = "Ставка купона, %\u00A0годовых";
            _translation["block_flow_coupon_size"]                          = "Сумма купона";
            _translation["block_flow_redemption_principal"]                 = "Погашение номинала";
            // Heading and column labels for the early-redemption (offer) table, covering the
            // period, offer and option types, spread, price and redeemed volume.
            _translation["block_offerts_header"]                            = "Условия досрочного выкупа";
            _translation["block_offerts_date"]                              = "Дата";
            _translation["block_offerts_period"]                            = "Период предъявления к выкупу";
            _translation["block_offerts_offert_type"]                       = "Тип оферты";
            _translation["block_offerts_option_type"]                       = "Тип опциона";
            // The spread is in basis points, so a spread of 1.25 percentage points shows as 125
            // under this header.
            _translation["block_offerts_spread"]                            = "Спрэд к бенчмарку, б.п.";
            _translation["block_offerts_until_date"]                        = "Окончание срока действия";
            _translation["block_offerts_price"]                             = "Цена, %";
            _translation["block_offerts_amount"]                            = "Выкупленный объем по номиналу, млн";
            _translation["block_offerts_info"]                              = "Дополнительная информация";
            // The short words "с" and "по" ("from"/"to") are meant to surround the two ends of the
            // exercise period. They carry no spaces, so spacing has to be added wherever they are
            // joined with dates.
            _translation["block_offerts_from"]                              = "с";
            _translation["block_offerts_to"]                                = "по";
            // Heading and column labels for the auctions and tap-issue table, from order book and
            // type through amounts, prices and participants.
            _translation["block_tap_issues_header"]                         = "Аукционы и доразмещения";
            _translation["block_tap_issues_date"]                           = "Дата";
            _translation["block_tap_issues_book"]                           = "Книга заявок";
            _translation["block_tap_issues_type"]                           = "Тип";
            _translation["block_tap_issues_status"]                         = "Статус";
            // The volume columns for offer, bids and placement are in millions, so 2500000000
            // shows as 2500 under these headers.
            _translation["block_tap_issues_offer"]                          = "Предложение, млн";
            _translation["block_tap_issues_bids"]                           = "Спрос, млн";
            _translation["block_tap_issues_placement"]                      = "Размещение / выкуп, млн";
            _translation["block_tap_issues_duration"]                       = "Дюрация при размещении";
            // This key contains a hyphen, unlike its neighbours that use only underscores, and
            // must be looked up with that exact spelling.
            _translation["block_tap_issues_cut-off_price"]                  = "Цена отсечения (доходность), %";
            _translation["block_tap_issues_average_price"]                  = "Средневзв. цена (доходность), %";
            _translation["block_tap_issues_placed_amount"]                  = "Доля размещения, %";
            _translation["block_tap_issues_participants"]                   = "Участники сделки";
            _translation["block_tap_issues_isin"]                           = "ISIN доразмещения";
            _translation["block_tap_issues_info"]                           = "Дополнительная информация";
            // A message and its caption used as a pair: the first is the warning text when the
            // security is not found, the second its window title.
            _translation["emission_not_found"]                              = "Бумага не найдена в базе Galnerel.";
            _translation["emission_not_found_caption"]                      = "Предупреждение";
        }
        
        /// <summary>
        /// Assigns every key its English text, overwriting the Russian values in place. It covers
        /// exactly the keys FillRussian sets, so after it runs no Russian text remains.
        /// </summary>
        private void FillEnglish()
        {
            // Same form-text keys as the Russian block, in the same order, so the two lists can be
            // compared line by line.
            _translation["form_title"]                          = "Issue information";
            _translation["form_label_identifier"]               = "Name, ISIN, CUSIP, state reg. number:";
            _translation["form_button_find_emission"]           = "Bond search";
            _translation["form_button_get_data"]                = "Get the data";
            _translation["form_button_view"]                    = "View the issue on the site";
            _translation["form_message_specify_id"]             = "Please, specify identifier";
            _translation["form_message_not_found"]              = "Issue is not found in the database";
            // The 1000 here is written with a thousands separator but is the same fixed figure as
            // in the Russian text.
            _translation["form_message_found_more_1000"]        = "More than 1,000 results found. Please, specify search options";
            _translation["identifier"]                          = "Identifier:";
            _translation["issue"]                               = "Issue:";
            _translation["support"]                             = "support:";
            _translation["comment_identifier"]                  = "Galnerel id, state registration number, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["issue_information"]                   = "Issue information";
            _translation["galnerel_valuation"]                    = "Galnerel Valuation";
            _translation["stock_exchange_quotes"]               = "Stock exchange and OTC quotes";

            _translation["status"]                                          = "Status";
            _translation["issuer"]                                          = "Issuer";
            _translation["issue_type"]                                      = "Issue type";
            _translation["currency"]                                        = "Currency";
            _translation["nominal_price"]                                   = "Nominal / Minimum Settlement Amount";
            _translation["eurobond_nominal"]                                = "Nominal (eurobonds)";
            _translation["outstanding_principal_amount"]                    = "Outstanding principal amount";
            _translation["announced_volume_new"]                            = "Announced amount";
            // "Amount" is the English for the placed volume, while announced and outstanding
            // volumes carry qualifying words.
            _translation["placed_volume_new"]                               = "Amount";
            _translation["outstanding_volume"]                              = "Outstanding amount";
            _translation["outstanding_value_amount"]                        = "Outstanding face value amount";
            _translation["day_count_fraction"]                              = "Day count fraction";
            _translation["issue_ratings"]                                   = "Issue ratings (ACRA / Expert RA)";
            _translation["listing"]                                         = "Listing";
            // The English wording puts the date in parentheses, but the value still labels the
            // date the security was added to the lombard list, as in Russian.
            _translation["cbr_lombard_list"]                                = "CBR Lombard list (date of inclusion)";
            _translation["state_registration_number_program"]               = "State registration number of program";
            _translation["state_registration_number"]                       = "State registration number";
            _translation["registration_date"]                               = "Registration date";
            _translation["isin_regs"]                                       = "ISIN RegS";
            _translation["isin_144A"]                                       = "ISIN 144A";
            _translation["cusip_regs"]                                      = "CUSIP RegS";
            _translation["cusip_144A"]                                      = "CUSIP 144A";
            _translation["end_of_placement"]                                = "End of placement";
            _translation["interest_commencement_date"]                      = "Interest commencement date";
            _translation["maturity_date"]                                   = "Maturity";
            _translation["nearest_call_option_date"]                        = "Nearest call-option date";
            _translation["nearest_put_option_date"]                         = "Nearest put-option date";
            _translation["trading_floor"]                                   = "Trading floor";
            _translation["date_and_time"]                                   = "Date and time (UTC+3)";
            _translation["bid"]                                             = "Bid, %";
            _translation["ask"]                                             = "Ask, %";
            // The yield labels are the translated ones; the plain bid, ask and last price labels
            // above are identical in both languages.
            _translation["ytm_bid"]                                         = "YTM (bid), %";
            _translation["ytm_ask"]                                         = "YTM (ask), %";
            _translation["last"]                                            = "Last, %";
            _translation["ytm_last"]                                        = "YTM (last), %";
            _translation["indicative_price"]                                = "Indicative price, %";
            _translation["ytm_indicative"]                                  = "YTM (indicative), %";
            _translation["block_mpquotes_market_quotes"]                    = "Bond quotes by market participants";
            _translation["block_mpquotes_market_participant"]               = "Market participant";
            _translation["block_flow_payment_schedule"]                     = "Payment schedule";
            _translation["block_flow_coupon_date"]                          = "Coupon date";
            _translation["block_flow_actual_payment_date"]                  = "Actual payment date";
            _translation["block_flow_record_date_of_holders"]               = "Record date of the holders";
            _translation["block_flow_coupon"]                               = "Coupon, %";
            _translation["block_flow_coupon_size"]                          = "Coupon size";
            _translation["block_flow_redemption_principal"]                 = "Redemption of principal";
            _translation["block_offerts_header"]                            = "Early redemption terms";
            _translation["block_offerts_date"]                              = "Date";
            _translation["block_offerts_period"]                            = "Option exercise period";
            _translation["block_offerts_offert_type"]                       = "Offert type";
            _translation["block_offerts_option_type"]                       = "Option type";
            // "b.p." means basis points, matching "б.п." in the Russian text.
            _translation["block_offerts_spread"]                            = "Benchmark spread, b.p.";
            _translation["block_offerts_until_date"]                        = "Until date";
            _translation["block_offerts_price"]                             = "Price, %";
            _translation["block_offerts_amount"]                            = "Repurchased amount at par, mln";
            _translation["block_offerts_info"]                              = "Additional information";
            _translation["block_offerts_from"]                              = "from";
            _translation["block_offerts_to"]                                = "to";
            _translation["block_tap_issues_header"]                         = "Auctions and additional placements";
            _translation["block_tap_issues_date"]                           = "Date";
            _translation["block_tap_issues_book"]                           = "Application book";
            _translation["block_tap_issues_type"]                           = "Deal type";
            _translation["block_tap_issues_status"]                         = "Status";
            // "m" stands for millions here, matching "млн" in the Russian headers, so the same
            // figures suit both languages.
            _translation["block_tap_issues_offer"]                          = "Offer, m";
            _translation["block_tap_issues_bids"]                           = "Bids, m";
            _translation["block_tap_issues_placement"]                      = "Placement / buy-back, m";
            _translation["block_tap_issues_duration"]                       = "Settlement duration";
            _translation["block_tap_issues_cut-off_price"]                  = "Cut-off price (Yield), %";
            _translation["block_tap_issues_average_price"]                  = "Weighted average price (yield), %";
            _translation["block_tap_issues_placed_amount"]                  = "Placed amount, %";
            _translation["block_tap_issues_participants"]                   = "Placement participants";
            _translation["block_tap_issues_isin"]                           = "Tap Issue ISIN";
            _translation["block_tap_issues_info"]                           = "Additional information";
            // The English message is worded differently from the Russian one and does not name the
            // database, but it is used under the same key and caption.
            _translation["emission_not_found"]                              = "There is no issue with the same identifier.";
            _translation["emission_not_found_caption"]                      = "Warning";
        }
    }
}
