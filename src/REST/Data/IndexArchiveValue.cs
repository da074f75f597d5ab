/*
 * Holds one archived value of an index for a given value type, read from a string-dictionary row.
 * Parse maps a whole result set row by row. GetFieldsForRequest lists the same five keys the
 * constructor reads.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class IndexArchiveValue : SheetData
	{
		public int? TypeId { get; private set; }
		public string TypeName { get; private set; }
		public double? Value { get; private set; }
		public string Date { get; private set; }
		public string Time { get; private set; }
		
		public IndexArchiveValue(Dictionary<string, string> data)
		{
			TypeId = GetValueAsIntOrNull(ref data, "type_id");
			TypeName = GetValueAsString(ref data, "type_name");
			Value = GetValueAsDoubleOrNull(ref data, "value");
			// The date and the time are both timestamps; the date is read through the inherited
			// GetValueAsDateString, and the time is formatted as the time of day.
			Date = GetValueAsDateString(ref data, "date");
			Time = Libs.Utils.TryConvertUnixTimeStampToDateTimeAndFormat(GetValueAsString(ref data, "time"), out string time, "HH:mm") ? time : string.Empty;
		}

		public static string[] GetFieldsForRequest()
		{
			return new[] { "type_id", "type_name", "value", "date", "time" };
		}

		public static List<IndexArchiveValue> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new IndexArchiveValue(c)).ToList();
		}
	}
}
