/*
 * Turns records from the tap issues service, which describe additional placements of a bond issue,
 * into typed rows. The constructor reads each key through the base class's typed helpers: dates
 * through the date helper, times and names as strings, and amounts, prices and yields as nullable
 * doubles. The ListParticipations field is not filled by this code and stays null until other code
 * assigns it. Parse maps the service's list of records to rows, keeping their order.
 */
using System.Collections.Generic;
using System.Linq;
using ZenteVex.Libs;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// Данные из des/tap_issues
    /// </summary>
    public class EmissionTapIssue : SheetData
    {
        /// <summary>
        /// Список дочерних участков
        /// </summary>
        public List<EmissionParticipationTapIssue> ListParticipations;

        /// <summary>
        /// id выпуска
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Дата
        /// </summary>
        public string Date { get; private set; }

        public string BookOpeningDate { get; private set; }
  
        public string BookClosingDate { get; private set; }

        /// <summary>
        /// The opening and closing times are read as plain strings, not through the date helper, so
        /// they keep the service's own text.
        /// </summary>
        public string BookOpeningTime { get; private set; }

        public string BookClosingTime { get; private set; }

        public string PlacementTypeName { get; private set; }

        public string PlacementStatusName { get; private set; }

        /// <summary>
        /// The amount, bid, price and yield values are nullable doubles, so an absent value stays
        /// distinct from zero.
        /// </summary>
        public double? IssueAmount { get; private set; }

        public double? Bids { get; private set; }

        public double? Amount { get; private set; }

        /// <summary>
        /// Stored as a double rather than an int.
        /// </summary>
        public double? SettlementDuration { get; private set; }

        public double? CutoffPrice { get; private set; }

        public double? CutoffYield { get; private set; }

        public double? Price { get; private set; }

        public double? Yield { get; private set; }

        public string IsinCode { get; private set; }

        public string Info { get; private set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data"></param>
        public EmissionTapIssue(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "id");

            Date = GetValueAsDateString(ref data, "date");

            BookOpeningDate = GetValueAsDateString(ref data, "book_opening_date");

            BookClosingDate = GetValueAsDateString(ref data, "book_closing_date");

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

        /// <summary>
        /// Получить полный перечень блоков данных для запроса
        /// </summary>
        /// <returns></returns>
        public static string[] GetFieldsForRequest()
        {
            // The constructor reads eighteen keys, and each of them is requested here.
            return new string[]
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

        /// <summary>
        /// A null input gives null, not an empty list. Each record becomes one row, in input order.
        /// </summary>
        public static List<EmissionTapIssue> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;

            return data.Select(c => new EmissionTapIssue(c)).ToList();
        }
    }
}
