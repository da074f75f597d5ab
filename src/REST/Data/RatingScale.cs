/*
 * Holds one rating scale of an agency, read from a string-dictionary row. RatingAgency builds
 * these through Parse from the JSON in its rating_scales value. Parse returns null for a null list
 * and otherwise one scale per row, in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class RatingScale : SheetData
	{
		public int Id { get; private set; }
		public string Name { get; private set; }
		public bool? IsDefault { get; private set; }

		public RatingScale(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			Name = GetValueAsString(ref data, "name");
			IsDefault = GetValueAsBoolOrNull(ref data, "is_default");
		}

		public static string[] GetFieldsForRequest()
		{
			return new[]
            {
                "id",
                "name",
                "is_default",
            };			
		}

		public static List<RatingScale> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new RatingScale(c)).ToList();
		}
	}
}
