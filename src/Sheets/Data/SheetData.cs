/*
 * Base for sheet row types, offering static readers that pull one key from a row dictionary and
 * convert it. Each reader has an overload for string values and one for object values, which are
 * turned into text with ToString first. None throws on a null dictionary or a missing key: plain
 * readers fall back to an empty string, 0 or false, and the OrNull readers to null, so callers can
 * tell a missing value from a real zero.
 */
using System.Collections.Generic;

namespace ZenteVex.Sheets.Data
{
    public abstract class SheetData
    {
        /// <summary>
        /// The dictionary is taken by ref, so callers must pass a variable rather than a property
        /// or method result; no reader reassigns it.
        /// </summary>
        protected static string GetValueAsString(ref Dictionary<string, string> data, string key)
        {
            return data != null && data.TryGetValue(key, out string value) ? value : string.Empty;
        }

        protected static string GetValueAsString(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) ? value.ToString() : string.Empty;
        }

        protected static string GetValueAsDateString(ref Dictionary<string, string> data, string key)
        {
            // An empty string skips the converter and returns empty; the object overload screens
            // only null, so an empty text value still reaches the converter.
            return data != null && data.TryGetValue(key, out string value) && !string.IsNullOrEmpty(value) ? Libs.Utils.UnixTimeStampToMySqlFormat(value) : string.Empty;
        }

        protected static string GetValueAsDateString(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) && value != null  ? Libs.Utils.UnixTimeStampToMySqlFormat(value.ToString()) : string.Empty;
        }

        protected static int GetValueAsInt(ref Dictionary<string, string> data, string key)
        {
            // int.TryParse uses default integer rules, so "12.5" or "1e3" fails and yields 0.
            return data != null && data.TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : 0;
        }

        protected static int GetValueAsInt(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) && int.TryParse(value.ToString(), out int result) ? result : 0;
        }

        protected static int? GetValueAsIntOrNull(ref Dictionary<string, string> data, string key)
        {
            // A failed parse gives null here, so "abc" and a missing key both return null while
            // "0" returns 0.
            return data != null && data.TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : (int?)null;
        }

        protected static int? GetValueAsIntOrNull(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) && int.TryParse(value.ToString(), out int result) ? result : (int?)null;
        }

        protected static double GetValueAsDouble(ref Dictionary<string, string> data, string key)
        {
            // Conversion is left to Libs.Utils.TryConvertToDouble; when it reports failure the
            // result is 0.
            return data != null && data.TryGetValue(key, out string value) && Libs.Utils.TryConvertToDouble(value, out double result) ? result : 0;
        }

        protected static double GetValueAsDouble(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) && Libs.Utils.TryConvertToDouble(value.ToString(), out double result) ? result : 0;
        }

        protected static double? GetValueAsDoubleOrNull(ref Dictionary<string, string> data, string key)
        {
            return data != null && data.TryGetValue(key, out string value) && Libs.Utils.TryConvertToDouble(value, out double result) ? result : (double?)null;
        }

        protected static double? GetValueAsDoubleOrNull(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) && Libs.Utils.TryConvertToDouble(value.ToString(), out double result) ? result : (double?)null;
        }

        protected static bool GetValueAsBool(ref Dictionary<string, string> data, string key)
        {
            // bool.TryParse accepts "True" or "false" in any case, ignoring surrounding white
            // space, but "1" or "yes" read as false.
            return data != null && data.TryGetValue(key, out string value) && bool.TryParse(value, out bool result) ? result : false;
        }

        protected static bool GetValueAsBool(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) && bool.TryParse(value.ToString(), out bool result) ? result : false;
        }

        protected static bool? GetValueAsBoolOrNull(ref Dictionary<string, string> data, string key)
        {
            return data != null && data.TryGetValue(key, out string value) && bool.TryParse(value, out bool result) ? result : (bool?) null;
        }

        protected static bool? GetValueAsBoolOrNull(ref Dictionary<string, object> data, string key)
        {
            return data != null && data.TryGetValue(key, out object value) && bool.TryParse(value.ToString(), out bool result) ? result : (bool?)null;
        }
    }
}
