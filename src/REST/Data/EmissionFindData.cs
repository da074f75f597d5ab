/*
 * Holds the identifiers returned by a bond lookup: the record's ids plus its registration number,
 * ISIN and CUSIP codes. Each instance is built from one service record, GetFieldsForRequest names
 * the keys to ask for, and Parse turns the returned list into rows.
 */
using ZenteVex.Libs;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class EmissionFindData : SheetData
    {
        /// <summary>
        /// Id and StatusId are plain int read with GetValueAsInt, so unlike int? fields elsewhere
        /// they always hold a number.
        /// </summary>
        public int Id { get; private set; }
        public int StatusId { get; private set; }
        public string StateRegNumber { get; private set; }
        public string ISINCode { get; private set; }
        public string ISINCode144a { get; private set; }
        /// <summary>
        /// CupisRegs and Cupis144a are filled from the "cusip_regs" and "cusip_144a" keys.
        /// </summary>
        public string CupisRegs { get; private set; }
        public string Cupis144a { get; private set; }

        public EmissionFindData(Dictionary<string, string> data)
        {
            // Id comes from the "emission_id" key, not from "id".
            Id = GetValueAsInt(ref data, "emission_id");
            StatusId = GetValueAsInt(ref data, "status_id");
            StateRegNumber = GetValueAsString(ref data, "state_reg_number");
            ISINCode = GetValueAsString(ref data, "isin_code");
            ISINCode144a = GetValueAsString(ref data, "isin_code_144a");
            CupisRegs = GetValueAsString(ref data, "cusip_regs");
            Cupis144a = GetValueAsString(ref data, "cusip_144a");
        }

        public static string[] GetFieldsForRequest()
        {
            return new string[] { "emission_id", "status_id", "state_reg_number", "isin_code", "isin_code_144a", "cusip_regs", "cusip_144a" };
        }

        /// <summary>
        /// Null input gives null; otherwise there is one row per record, in the same order.
        /// </summary>
        public static List<EmissionFindData> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionFindData(c)).ToList();
        }
    }
}
