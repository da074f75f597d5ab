/*
 * The cookie jar of an HttpRequest: cookie names mapped to their values. Every Set-Cookie
 * header of a reply updates it (only name=value is kept; domain and path are ignored), and its
 * contents go out in the Cookie header of every following request made with it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет коллекцию HTTP-куки.
    /// </summary>
    public class CookieDictionary : Dictionary<string, string>
    {
        #region Constructors (public)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CookieDictionary"/>.
        /// </summary>
        public CookieDictionary() : base(StringComparer.Ordinal)
        {
        }

        #endregion


        #region Methods (internal)

        /// <summary>
        /// Возвращает значение заголовка Cookie (name1=value1; name2=value2) или пустую строку, если куки нет.
        /// </summary>
        internal string ToCookieHeader()
        {
            var header = new StringBuilder();

            foreach (KeyValuePair<string, string> cookie in this)
            {
                if (header.Length > 0)
                    header.Append("; ");

                header.Append(cookie.Key).Append('=').Append(cookie.Value);
            }

            return header.ToString();
        }

        /// <summary>
        /// Обновляет коллекцию по значению заголовка Set-Cookie.
        /// </summary>
        /// <param name="setCookie">Значение заголовка Set-Cookie.</param>
        internal void Set(string setCookie)
        {
            string[] attributes = setCookie.Split(';');
            string pair = attributes[0];
            int equals = pair.IndexOf('=');

            if (equals <= 0)
                return;

            string name = pair.Substring(0, equals).Trim();
            string value = pair.Substring(equals + 1).Trim();

            if (name.Length == 0)
                return;

            // A cookie is dropped when the server empties it, marks it "deleted", or sends an
            // expiry that has already passed.
            bool expired = value.Length == 0 || value.Equals("deleted", StringComparison.OrdinalIgnoreCase);

            for (int i = 1; i < attributes.Length && !expired; i++)
            {
                string attribute = attributes[i].Trim();
                int attributeEquals = attribute.IndexOf('=');

                if (attributeEquals < 0)
                    continue;

                string attributeName = attribute.Substring(0, attributeEquals).Trim();
                string attributeValue = attribute.Substring(attributeEquals + 1).Trim();

                if (attributeName.Equals("max-age", StringComparison.OrdinalIgnoreCase))
                {
                    long maxAge;

                    if (long.TryParse(attributeValue, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out maxAge) && maxAge <= 0)
                        expired = true;
                }
                else if (attributeName.Equals("expires", StringComparison.OrdinalIgnoreCase))
                {
                    DateTime expires;

                    // "Wed, 09 Jun 2021 10:18:14 GMT" and the older "Wed, 09-Jun-2021 10:18:14 GMT".
                    // The weekday is dropped, so that a wrong one does not spoil the date.
                    int comma = attributeValue.IndexOf(',');
                    string date = (comma < 0 ? attributeValue : attributeValue.Substring(comma + 1)).Replace('-', ' ');

                    if (DateTime.TryParse(date, CultureInfo.InvariantCulture,
                            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out expires) &&
                        expires < DateTime.UtcNow)
                    {
                        expired = true;
                    }
                }
            }

            if (expired)
                Remove(name);
            else
                this[name] = value;
        }

        #endregion
    }
}
