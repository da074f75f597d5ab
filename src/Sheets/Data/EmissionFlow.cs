/*
 * Maps each row of a bond issue's payment schedule into a read-only object: a coupon number, its
 * dates, the coupon rate and sum, and a redemption amount. GetFieldsForRequest lists the keys to
 * request, and Parse builds one object per returned row.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    public class EmissionFlow : SheetData
    {
        public int CouponNum { get; private set; }
        public string Date { get; private set; }
        public string ActualPaymentDate { get; private set; }
        public string RecordDate { get; private set; }
        public double? CuponRate { get; private set; }
        public double? CuponSum { get; private set; }
        public double? Redemtion { get; private set; }

        public EmissionFlow(Dictionary<string, string> data)
        {
            // The coupon number is read as a plain int, while the rate, sum and redemption are
            // nullable, so a row may leave any of them unset.
            CouponNum = GetValueAsInt(ref data, "coupon_num");
            Date = GetValueAsDateString(ref data, "date");
            ActualPaymentDate = GetValueAsDateString(ref data, "actual_payment_date");
            RecordDate = GetValueAsDateString(ref data, "record_date");
            CuponRate = GetValueAsDoubleOrNull(ref data, "cupon_rate");
            CuponSum = GetValueAsDoubleOrNull(ref data, "cupon_sum");
            Redemtion = GetValueAsDoubleOrNull(ref data, "redemtion");
        }

        public static string[] GetFieldsForRequest()
        {
            string[] fieldsForRequest =
            {
                "coupon_num",
                "date",
                "actual_payment_date",
                "record_date",
                "cupon_rate",
                "cupon_sum",
                "redemtion"
            };

            return fieldsForRequest;
        }


        public static List<EmissionFlow> Parse(List<Dictionary<string, string>> data)
        {
            // Null input returns null, not an empty list, the same as in the other sheet data
            // classes.
            if (data == null)
                return null;
            return data.Select(c => new EmissionFlow(c)).ToList();
        }
    }
}
