/*
 * Turns dated rows into points that keep the raw date text, the value text read from the
 * "datapoints" key, and a parsed date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenteVex.Libs;

namespace ZenteVex.REST.Data
{
    public class Datapoints : SheetData
    {
        public string Date { get; private set; }
        public string Value { get; private set; }
        public DateTime DateTime { get; private set; }

        public Datapoints(Dictionary<string, string> data)
        {
            Date = GetValueAsString(ref data, "date");
            Value = GetValueAsString(ref data, "datapoints");
            // The date text is tried as a Unix timestamp; if that fails, DateTime is
            // DateTime.MinValue while Date still holds the raw text, so callers can spot rows
            // whose date did not convert.
            DateTime = Utils.TryConvertUnixTimeStampToDateTime(Date, out DateTime result) ? result : DateTime.MinValue;
        }

        public static string[] GetFieldsForRequest()
        {
            return new[] { "date", "datapoints" };
        }

        public static List<Datapoints> Parse(List<Dictionary<string, string>> data)
        {
            return data?.Select(c => new Datapoints(c)).ToList();
        }
    }
}
