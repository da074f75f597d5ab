/*
 * Turns service records into real-time quote rows for a bond issue, building on the last-quote row
 * type. The constructor lets the base class read its own keys first, then reads the place, yield
 * and quotation-time keys and copies them onto the inherited date, trading ground and indicative
 * yield properties. GetFieldsForRequest lists the keys to ask the service for, and Parse maps a
 * list of records to rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenteVex.Libs;

namespace ZenteVex.REST.Data
{
    public class TsQuotesRealtimeByEmission : EmissionTSQuotesLast
    {
        public int PlaceId { get; protected set; }

        public double? YTOBid { get; protected set; }

        public double? YTOOffer { get; protected set; }

        public double? YTMBid { get; protected set; }

        public double? YTMOffer { get; protected set; }

        public string QuotationDateTime { get; protected set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data"></param>
        public TsQuotesRealtimeByEmission(Dictionary<string, string> data) : base(data)
        {
            PlaceId = GetValueAsInt(ref data, "place_id");

            YTOBid = GetValueAsDoubleOrNull(ref data, "yto_bid");
            YTOOffer = GetValueAsDoubleOrNull(ref data, "yto_offer");
            YTMBid = GetValueAsDoubleOrNull(ref data, "ytm_bid");
            YTMOffer = GetValueAsDoubleOrNull(ref data, "ytm_offer");

            QuotationDateTime = GetValueAsString(ref data, "quotation_datetime");

            //Если пришло время в формате Unix преобразуем в строку без секунд
            DateTime convertedQuotationDateTime;
            // When the helper can read the value as a Unix timestamp, the converted time replaces
            // the raw text, formatted with the current culture's short date and short time patterns,
            // e.g. "05.03.2021 14:30".
            if (Utils.TryConvertUnixTimeStampToDateTime(QuotationDateTime, out convertedQuotationDateTime))
            {
                QuotationDateTime = convertedQuotationDateTime.ToString("g");
            }

            // These assignments come after the conversion, so the inherited Date gets the
            // shortened text, and they overwrite whatever the base constructor set.
            Date = QuotationDateTime;
            TradingGroundId = PlaceId;
            // Yield to offer wins; yield to maturity is used only when it is null, e.g. no yto_bid
            // and ytm_bid 8.5 gives a bid of 8.5.
            IndicativeYieldBid = YTOBid.HasValue ? YTOBid : YTMBid;
            IndicativeYieldAsk = YTOOffer.HasValue ? YTOOffer : YTMOffer;
        }

        public static string[] GetFieldsForRequest()
        {
            // The base class's keys come first and this class's six keys are appended after them.
            var fields = new List<string>(EmissionTSQuotesLast.GetFieldsForRequest());

            var prodFields = new string[]
            {
                "place_id",
                "quotation_datetime",
                "yto_bid",
                "ytm_bid",
                "yto_offer",
                "ytm_offer",
            };

            fields.AddRange(prodFields);

            return fields.ToArray();
        }

        public static List<TsQuotesRealtimeByEmission> Parse(List<Dictionary<string, string>> data)
        {
            // A null input gives null, not an empty list.
            if (data == null)
                return null;

            return data.Select(c => new TsQuotesRealtimeByEmission(c)).ToList();
        }
    }
}
