/*
 * Holds one archived value of an index group, read from a string-dictionary row. It is keyed by
 * value type but, unlike IndexArchiveValue, carries no type name.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class IndexGroupArchiveValue : SheetData
	{
		public int? TypeId { get; private set; }
		public double? Value { get; private set; }
		public string Date { get; private set; }
		public string Time { get; private set; }
		
		public IndexGroupArchiveValue(Dictionary<string, string> data)
		{
			TypeId = GetValueAsIntOrNull(ref data, "type_id");
			Value = GetValueAsDoubleOrNull(ref data, "value");
			// As in IndexArchiveValue, the time column is a timestamp too and is formatted as the time
			// of day.
			Date = GetValueAsDateString(ref data, "date");
			Time = Libs.Utils.TryConvertUnixTimeStampToDateTimeAndFormat(GetValueAsString(ref data, "time"), out string time, "HH:mm") ? time : string.Empty;
		}

		public static string[] GetFieldsForRequest()
		{
			return new[] { "type_id", "value", "date", "time" };
		}

		/// <summary>
		/// A null list gives null; otherwise one record per row, keeping their order.
		/// </summary>
		public static List<IndexGroupArchiveValue> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new IndexGroupArchiveValue(c)).ToList();
		}
	}
}
