/*
 * Maps benchmark-curve rows of duration and value into pairs of nullable doubles, and names those
 * two keys for the request.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class BenchmarkValue : SheetData
    {
        public double? Duration { get; private set; }
        public double? Value { get; private set; }

        public BenchmarkValue(Dictionary<string, string> data)
        {
            Duration = GetValueAsDoubleOrNull(ref data, "duration");
            Value = GetValueAsDoubleOrNull(ref data, "value");
        }

        public static string[] GetFieldsForRequest()
        {
            return new[] { "duration", "value" };
        }

        public static List<BenchmarkValue> Parse(List<Dictionary<string, string>> data)
        {
            // A null input list gives null back rather than an empty list.
            return data?.Select(c => new BenchmarkValue(c)).ToList();
        }
    }
}
