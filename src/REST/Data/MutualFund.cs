/*
 * Holds one mutual fund row (id, fund name, company name, registration number and ISIN), and Parse
 * builds one record per row.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	using Newtonsoft.Json;
	using ZenteVex.Libs;
	
	public class MutualFund : SheetData
	{
		/// <summary>
		/// The initializers run first, but the constructor always overwrites all five values, so
		/// they only show what a missing key yields: 0 or empty text.
		/// </summary>
		public int Id { get; private set; } = 0;

		public string FundName { get; private set; } = string.Empty;

		public string CompanyName { get; private set; } = string.Empty;

		public string RegistrationNumber { get; private set; } = string.Empty;

		public string ISIN { get; private set; } = string.Empty;


		public MutualFund(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			FundName = GetValueAsString(ref data, "fund_name");
			CompanyName = GetValueAsString(ref data, "comp_name");
			RegistrationNumber = GetValueAsString(ref data, "reg_number");
			// Looked up under the upper-case key ISIN, unlike the lower-case keys above; the
			// request list uses the same spelling.
			ISIN = GetValueAsString(ref data, "ISIN");
		}

		public static new string[] GetFieldsForRequest()
		{
			return new[] { "id", "fund_name", "comp_name", "reg_number", "ISIN" };
		}

		public static List<MutualFund> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null)
			{
				return null;
			}
				
			return data
				.Select(c => new MutualFund(c)).ToList();
		}
	}
}
