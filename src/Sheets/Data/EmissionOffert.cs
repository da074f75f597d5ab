/*
 * Builds bond issue offer records from rows of strings: dates, offer and option type, spread,
 * price and repurchased amount. Unlike the sibling classes, it reads the four date fields as raw
 * strings. The constructor then converts each of them from a Unix timestamp to MySQL date format.
 * GetFieldsForRequest and Parse follow the same request-then-parse pattern as the other sheet data
 * classes.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    public class EmissionOffert : SheetData
    {
        public string Date { get; private set; }
        public string UntilDate { get; private set; }
        public string PeriodFrom { get; private set; }
        public string PeriodTo { get; private set; }
        public string OffertType { get; private set; }
        public string OptionType { get; private set; }
        public int? OptionTypeId { get; private set; }
        public string Spread { get; private set; }
        public string More { get; private set; }
        public double? Price { get; private set; }
        public double? RepurchasedAmount { get; private set; }
        public EmissionOffert(Dictionary<string, string> data)
        {
            Date = GetValueAsString(ref data, "date");
            UntilDate = GetValueAsString(ref data, "until_date");
            // Property names differ from the keys here: PeriodFrom comes from date_open, PeriodTo
            // from date_close, OffertType from type and Spread from benchmark_spread.
            PeriodFrom = GetValueAsString(ref data, "date_open");
            PeriodTo = GetValueAsString(ref data, "date_close");
            OffertType = GetValueAsString(ref data, "type");
            OptionType = GetValueAsString(ref data, "option_type");
            // OptionTypeId is nullable, so an offer can have no option type id.
            OptionTypeId = GetValueAsIntOrNull(ref data, "option_type_id");
            Spread = GetValueAsString(ref data, "benchmark_spread");
            More = GetValueAsString(ref data, "more");
            Price = GetValueAsDoubleOrNull(ref data, "price");
            RepurchasedAmount = GetValueAsDoubleOrNull(ref data, "repurchased_amount");

            // A date is converted only when it has text. An empty or missing date stays as read
            // and is never passed to the timestamp converter.
            if (!string.IsNullOrEmpty(Date))
            {
                Date = Libs.Utils.UnixTimeStampToMySqlFormat(Date);
            }
            if (!string.IsNullOrEmpty(UntilDate))
            {
                UntilDate = Libs.Utils.UnixTimeStampToMySqlFormat(UntilDate);
            }
            if (!string.IsNullOrEmpty(PeriodFrom))
            {
                PeriodFrom = Libs.Utils.UnixTimeStampToMySqlFormat(PeriodFrom);
            }
            if (!string.IsNullOrEmpty(PeriodTo))
            {
                PeriodTo = Libs.Utils.UnixTimeStampToMySqlFormat(PeriodTo);
            }

        }

        public static string[] GetFieldsForRequest()
        {
            string[] fieldsForRequest =
            {
                "date",
                "until_date",
                "date_open",
                "date_close",
                "type",
                "option_type",
                "option_type_id",
                "benchmark_spread",
                "more",
                "price",
                "repurchased_amount"
            };


            return fieldsForRequest;
        }


        public static List<EmissionOffert> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionOffert(c)).ToList();
        }
    }
}
