/*
 * String and exception helpers: one drops characters outside a small allowed set, the other joins
 * the messages of an exception chain.
 */
using System;
using System.Linq;
using System.Text;

namespace ZenteVex.Helpers
{
    public static class StringExtensions
    {
        public static string RemoveSpecialCharacters(this string value)
        {
            // value must not be null. Unicode letters, digits, hyphen, underscore and parentheses
            // are kept, so "RU 000 (A)." becomes "RU000(A)".
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '(' || c == ')')
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        public static string GetMessages(this Exception ex)
        {
            if (ex == null)
            { 
                return string.Empty;
            }

            if (ex.InnerException != null)
            {
                // Recursion puts the outermost message first, one per line: "A" wrapping "B" gives
                // "A", then "B".
                return ex.Message + Environment.NewLine + ex.InnerException.GetMessages();
            }

            return ex.Message;
        }
    }
}
