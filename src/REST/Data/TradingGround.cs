/*
 * Holds one trading venue row (id, short and full name, country, MIC and acronym), and Parse turns
 * a result list into records in row order.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class TradingGround : SheetData
	{
		public int Id { get; private set; }

		public string Name { get; private set; }

		public string FullName { get; private set; }

		/// <summary>
		/// Nullable, unlike Id: a missing country_id stays null, while a missing id becomes 0.
		/// </summary>
		public int? CountryId { get; private set; }
		
		public string CountryName { get; private set; }

		public string MIC { get; private set; }

		public string Acronym { get; private set; }

		public TradingGround(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			Name = GetValueAsString(ref data, "name");
			FullName = GetValueAsString(ref data, "full_name");
			CountryId = GetValueAsIntOrNull(ref data, "country_id");
			CountryName = GetValueAsString(ref data, "country_name");
			MIC = GetValueAsString(ref data, "mic");
			Acronym = GetValueAsString(ref data, "acronym");
		}

		/// <summary>
		/// Blanks only the country name and leaves CountryId as it was; being virtual, a subclass
		/// may clear more.
		/// </summary>
		public virtual void HideCountry()
		{
			CountryName = string.Empty;
		}

		public static new string[] GetFieldsForRequest()
		{
			return new[] { "id", "name", "full_name", "country_id", "country_name", "mic", "acronym" };
		}

		public static List<TradingGround> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null)
				return null;

			return data.Select(c => new TradingGround(c)).ToList();
		}
	}
}
