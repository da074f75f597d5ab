/*
 * Represents one put or call offer on a bond: its dates, offer period, type and option type,
 * benchmark spread, price and repurchased amount. The four date fields are read as plain strings
 * and then rewritten in the constructor as "yyyy-MM-dd" when Utils can read them as Unix
 * timestamps. GetFieldsForRequest names the keys and Parse builds one row per returned record.
 */
using ZenteVex.Libs;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class EmissionOffert : SheetData
    {
        public string Date { get; private set; }
        public string UntilDate { get; private set; }
        public string PeriodFrom { get; private set; }
        public string PeriodTo { get; private set; }
        /// <summary>
        /// OffertType comes from "type", Spread from "benchmark_spread", and PeriodFrom and
        /// PeriodTo from "date_open" and "date_close"; these names and keys differ.
        /// </summary>
        public string OffertType { get; private set; }
        public string OptionType { get; private set; }
        public int? OptionTypeId { get; private set; }
        public string Spread { get; private set; }
        public string More { get; private set; }
        public double? Price { get; private set; }
        public double? RepurchasedAmount { get; private set; }

        public EmissionOffert(Dictionary<string, string> data)
        {
            // Dates are read with GetValueAsString, not GetValueAsDateString, so the timestamp
            // conversion below is the only date handling they get.
            Date = GetValueAsString(ref data, "date");
            UntilDate = GetValueAsString(ref data, "until_date");
            PeriodFrom = GetValueAsString(ref data, "date_open");
            PeriodTo = GetValueAsString(ref data, "date_close");
            OffertType = GetValueAsString(ref data, "type");
            OptionType = GetValueAsString(ref data, "option_type");
            OptionTypeId = GetValueAsIntOrNull(ref data, "option_type_id");
            Spread = GetValueAsString(ref data, "benchmark_spread");
            More = GetValueAsString(ref data, "more");
            Price = GetValueAsDoubleOrNull(ref data, "price");
            RepurchasedAmount = GetValueAsDoubleOrNull(ref data, "repurchased_amount");

            // Null or empty values are skipped. When the timestamp conversion fails, the field
            // keeps the text it was read with, so a row can hold either form. Each of the four
            // blocks applies this rule to its own field.
            if(!string.IsNullOrEmpty(Date))
                if (Utils.TryConvertUnixTimeStampToDateTimeAndFormat(Date, out string outP, "yyyy-MM-dd"))
                    Date = outP;

            if (!string.IsNullOrEmpty(UntilDate))
                if (Utils.TryConvertUnixTimeStampToDateTimeAndFormat(UntilDate, out string outP, "yyyy-MM-dd"))
                    UntilDate = outP;

            if (!string.IsNullOrEmpty(PeriodFrom))
                if (Utils.TryConvertUnixTimeStampToDateTimeAndFormat(PeriodFrom, out string outP, "yyyy-MM-dd"))
                    PeriodFrom = outP;

            if (!string.IsNullOrEmpty(PeriodTo))
                if (Utils.TryConvertUnixTimeStampToDateTimeAndFormat(PeriodTo, out string outP, "yyyy-MM-dd"))
                    PeriodTo = outP;
        }

        public static string[] GetFieldsForRequest()
        {
            return new string[] { "date", "until_date", "date_open", "date_close", "type", "option_type", "option_type_id", "benchmark_spread", "more", "price", "repurchased_amount" };
        }

        /// <summary>
        /// Null gives null; otherwise there is one row per record, in source order.
        /// </summary>
        public static List<EmissionOffert> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionOffert(c)).ToList();
        }
    }
}
