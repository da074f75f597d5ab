/*
 * Turns each row of venue data, given as a dictionary from field name to text, into a
 * TradingGroundShort with an id, a name and an optional quote list link. GetFieldsForRequest names
 * the four keys that the constructor reads, and Parse maps a whole result set.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// Setters are private and only the constructor assigns them, so each record keeps the values
    /// of the row it was built from.
    /// </summary>
    public class TradingGroundShort: SheetData
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Read through the OrNull helper, unlike Id, so this property can hold null.
        /// </summary>
        public int? QuotelistId { get; private set; }
        public string QuotelistName { get; private set; }

        public TradingGroundShort(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "id");
            Name = GetValueAsString(ref data, "name");
            QuotelistId = GetValueAsIntOrNull(ref data, "quotelist_id");
            QuotelistName = GetValueAsString(ref data, "quotelist_name");
        }

        /// <summary>
        /// Keep these names in step with the keys read in the constructor; a key that is requested
        /// here but not read there, or the reverse, is not caught anywhere in this class.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            var fields = new string[4];

            fields[0] = "id";
            fields[1] = "name";
            fields[2] = "quotelist_id";
            fields[3] = "quotelist_name";

            return fields;
        }

        public static List<TradingGroundShort> Parse(List<Dictionary<string, string>> data)
        {
            return data?.Select(c => new TradingGroundShort(c)).ToList();
        }
    }
}
