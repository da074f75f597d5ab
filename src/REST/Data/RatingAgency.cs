/*
 * Reads a rating agency from an object-valued row. The row's rating_scales entry carries nested
 * scale rows as JSON, and these are turned into RatingScale records so that each agency holds its
 * own list of scales.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ZenteVex.REST.Data
{
	/// <summary>
	/// Рейтинговое агенство
	/// </summary>
	public class RatingAgency : SheetData
	{
		/// <summary>
		/// Код рейтингового агенства
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Название агентства
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		///  Флаг того, что данное рейтинговое агенство является приоритетным по умолчанию
		/// </summary>
		public bool? IsDefault { get; private set; }

		public List<RatingScale> ListOfScales { get; set; }

		/// <summary>
		/// Scalar fields are read through the object-dictionary overloads of the SheetData readers.
		/// </summary>
		public RatingAgency(Dictionary<string, object> data)
		{
			Id = GetValueAsInt(ref data, "rating_agency_id");
			Name = GetValueAsString(ref data, "rating_agency_name");
			IsDefault = GetValueAsBoolOrNull(ref data, "is_default");
			object item;
			// When rating_scales is absent, ListOfScales stays null. When it is present, its value
			// is turned into text, deserialized with Json.NET into a list of string dictionaries,
			// and then converted by RatingScale.Parse.
			if (data.TryGetValue("rating_scales", out item))
			{
				// Any exception while deserializing or parsing the scales is swallowed.
				// ListOfScales is then left null, while the agency's other fields stay filled.
				try
				{
					var scales = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(Convert.ToString(item));
					ListOfScales = RatingScale.Parse(scales);
				} 
				catch { }
			}
		}

		public static string[] GetFieldsForRequest()
		{
			return new[]
            {
                "rating_agency_id",
                "rating_agency_name",
                "is_default",
                "rating_scales",
            };
		}

		/// <summary>
		/// Keeps the order of the rows; a null list gives null.
		/// </summary>
		public static List<RatingAgency> Parse(List<Dictionary<string, object>> data)
		{
			if (data == null) return null;
			return data.Select(c => new RatingAgency(c)).ToList();
		}
	}
}
