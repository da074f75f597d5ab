/*
 * Base class for the sheet records; every record constructor reads its fields from one service row
 * through these static helpers. Each helper comes in two forms: one for string-valued rows, and
 * one for object-valued rows that calls value.ToString() first. The plain helpers fall back to a
 * default (empty text, 0 or false) when the row is null, the key is missing or parsing fails. The
 * OrNull helpers return null in all those cases, so an absent value stays distinct from zero.
 */
using ZenteVex.REST.Data;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZenteVex.REST.Data
{
	using ZenteVex.Libs;

	public abstract class SheetData
	{
		//так по-хорошему быть не должно
		//потому что для каждого REST SheetData своя и должна быть
		public static new string[] GetFieldsForRequest()
		{
			// Returns null; each record class hides this with its own static version listing the
			// keys it reads.
			return null;
		}

		/// <summary>
		/// The data dictionary is passed by ref but only read, here and in every helper below,
		/// never reassigned.
		/// </summary>
		protected static string GetValueAsString(ref Dictionary<string, string> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return string.Empty;

			return value;
		}

		protected static string GetValueAsString(ref Dictionary<string, object> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return string.Empty;

			return value?.ToString() ?? string.Empty;
		}


		/// <summary>
		/// Returns empty text for a null row, a missing key, a null or empty value, or a value the
		/// Utils conversion rejects; otherwise returns the converted value formatted as yyyy-MM-dd.
		/// </summary>
		protected static string GetValueAsDateString(ref Dictionary<string, string> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return string.Empty;

			if(string.IsNullOrEmpty(value))
				return string.Empty;

			if (!Utils.TryConvertUnixTimeStampToDateTimeAndFormat(value, out string dateTime, "yyyy-MM-dd"))
				return string.Empty;

			return dateTime;
		}

		protected static string GetValueAsDateString(ref Dictionary<string, object> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return string.Empty;

			if (value == null)
				return string.Empty;

			if (!Utils.TryConvertUnixTimeStampToDateTimeAndFormat(value.ToString(), out string dateTime, "yyyy-MM-dd"))
				return string.Empty;

			return dateTime;
		}

		/// <summary>
		/// Uses int.TryParse, so "12" gives 12, while "12.5", "" or a null value all give 0, the
		/// same result as a missing key.
		/// </summary>
		protected static int GetValueAsInt(ref Dictionary<string, string> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return 0;

			if (!int.TryParse(value, out var newValue))
				return 0;

			return newValue;
		}

		protected static int GetValueAsInt(ref Dictionary<string, object> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return 0;

			if (!int.TryParse(value?.ToString(), out var newValue))
				return 0;

			return newValue;
		}

		/// <summary>
		/// The checks short-circuit left to right: with "abc" under the key, TryGetValue succeeds,
		/// int.TryParse fails, and the result is null rather than 0.
		/// </summary>
		protected static int? GetValueAsIntOrNull(ref Dictionary<string, string> data, string key)
		{
			if (data != null && data.TryGetValue(key, out var value) && int.TryParse(value, out var newValue))
				return newValue;

			return null;
		}

		protected static int? GetValueAsIntOrNull(ref Dictionary<string, object> data, string key)
		{
			if (data != null && data.TryGetValue(key, out var value) && int.TryParse(value?.ToString(), out var newValue))
				return newValue;

			return null;
		}

		/// <summary>
		/// Hands parsing to Utils.TryConvertToDouble and returns 0 on any failure, so a stored 0
		/// and a missing value look the same.
		/// </summary>
		protected static double GetValueAsDouble(ref Dictionary<string, string> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return 0;

			if (!Utils.TryConvertToDouble(value, out double newValue))
				return 0;

			return newValue;
		}

		protected static double GetValueAsDouble(ref Dictionary<string, object> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return 0;

			if (!Utils.TryConvertToDouble(value?.ToString(), out double newValue))
				return 0;

			return newValue;
		}

		protected static double? GetValueAsDoubleOrNull(ref Dictionary<string, string> data, string key)
		{
			if (data != null && data.TryGetValue(key, out var value) && Utils.TryConvertToDouble(value, out double newValue))
				return newValue;

			return null;
		}

		protected static double? GetValueAsDoubleOrNull(ref Dictionary<string, object> data, string key)
		{
			if (data != null && data.TryGetValue(key, out var value) && Utils.TryConvertToDouble(value?.ToString(), out double newValue))
				return newValue;

			return null;
		}

		protected static bool GetValueAsBool(ref Dictionary<string, string> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return false;

			if (!bool.TryParse(value, out var newValue))
				return false;

			return newValue;
		}

		protected static bool GetValueAsBool(ref Dictionary<string, object> data, string key)
		{
			if (data == null || !data.TryGetValue(key, out var value))
				return false;

			if (!bool.TryParse(value?.ToString(), out var newValue))
				return false;

			return newValue;
		}


		/// <summary>
		/// bool.TryParse accepts only the words true and false, ignoring case, so "1" or "yes" give
		/// null here.
		/// </summary>
		protected static bool? GetValueAsBoolOrNull(ref Dictionary<string, string> data, string key)
		{
			if (data != null && data.TryGetValue(key, out var value) && bool.TryParse(value, out var newValue))
				return newValue;

			return null;
		}


		protected static bool? GetValueAsBoolOrNull(ref Dictionary<string, object> data, string key)
		{
			if (data != null && data.TryGetValue(key, out var value) && bool.TryParse(value?.ToString(), out var newValue))
				return newValue;

			return null;
		}

	}
}
