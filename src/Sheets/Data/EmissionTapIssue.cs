/*
 * Turns rows of string key-value pairs into typed placement records: book dates and times,
 * placement type and status, amounts, cut-off and achieved price and yield, ISIN and info text.
 * The constructor reads each key through the SheetData helpers, GetFieldsForRequest lists the same
 * eighteen keys in the same order, and Parse maps a list of rows. A missing or unparsable number
 * becomes null, except Id, which becomes 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    public class EmissionTapIssue : SheetData
    {
        /// <summary>
        /// A public field the constructor leaves null; it holds participation rows only if a caller
        /// assigns a list.
        /// </summary>
        public List<EmissionParticipationTapIssue> ListParticipations;
        public int Id { get; private set; }
        public string Date { get; private set; }
        public string BookOpeningDate { get; private set; }
        public string BookClosingDate { get; private set; }
        public string BookOpeningTime { get; private set; }
        public string BookClosingTime { get; private set; }
        public string PlacementTypeName { get; private set; }
        public string PlacementStatusName { get; private set; }
        public double? IssueAmount { get; private set; }
        public double? Bids { get; private set; }
        public double? Amount { get; private set; }
        public double? SettlementDuration { get; private set; }
        public double? CutoffPrice { get; private set; }
        public double? CutoffYield { get; private set; }
        public double? Price { get; private set; }
        public double? Yield { get; private set; }
        public string IsinCode { get; private set; }
        public string Info { get; private set; }

        public EmissionTapIssue(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "id");
            // Date helpers turn a Unix timestamp string into MySQL date format; an absent or empty
            // value yields an empty string instead.
            Date = GetValueAsDateString(ref data, "date");
            BookOpeningDate = GetValueAsDateString(ref data, "book_opening_date");
            BookClosingDate = GetValueAsDateString(ref data, "book_closing_date");
            // Times stay as the raw strings received, unlike the converted dates above; a missing
            // time becomes an empty string.
            BookOpeningTime = GetValueAsString(ref data, "book_opening_time");
            BookClosingTime = GetValueAsString(ref data, "book_closing_time");
            PlacementTypeName = GetValueAsString(ref data, "placement_type_name");
            PlacementStatusName = GetValueAsString(ref data, "placement_status_name");
            IssueAmount = GetValueAsDoubleOrNull(ref data, "issue_amount");
            Bids = GetValueAsDoubleOrNull(ref data, "bids");
            Amount = GetValueAsDoubleOrNull(ref data, "amount");
            SettlementDuration = GetValueAsDoubleOrNull(ref data, "settlement_duration");
            CutoffPrice = GetValueAsDoubleOrNull(ref data, "cutoff_price");
            CutoffYield = GetValueAsDoubleOrNull(ref data, "cutoff_yield");
            Price = GetValueAsDoubleOrNull(ref data, "price");
            Yield = GetValueAsDoubleOrNull(ref data, "yield");
            IsinCode = GetValueAsString(ref data, "isin_code");
            Info = GetValueAsString(ref data, "info");
        }

        public static string[] GetFieldsForRequest()
        {
            return new[]
            {
                "id",
                "date",
                "book_opening_date",
                "book_closing_date",
                "book_opening_time",
                "book_closing_time",
                "placement_type_name",
                "placement_status_name",
                "issue_amount",
                "bids",
                "amount",
                "settlement_duration",
                "cutoff_price",
                "cutoff_yield",
                "price",
                "yield",
                "isin_code",
                "info"
            };
        }

        public static List<EmissionTapIssue> Parse(List<Dictionary<string, string>> data)
        {
            // Null input gives null rather than an empty list, so callers must check before
            // iterating; an empty input gives an empty list.
            if (data == null) return null;
            return data.Select(c => new EmissionTapIssue(c)).ToList();
        }
    }
}
