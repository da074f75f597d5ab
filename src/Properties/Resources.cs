/*
 * The add-in's resources: the HTTP error texts and the images of the ribbon and the sheets, looked up
 * by name. The images are blank placeholders of the drawn icons and logo; an unknown name gives null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace ZenteVex.Properties
{
    /// <summary>
    /// Holds the images and error texts, looked up by name; all reads go through ResourceManager
    /// below, so a name missing from both tables gives null.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each prefix yields two image names, "active" and "disabled"; the 19 prefixes give 38
        /// names, and the two support and mailing names make 40 entries, all 32 by 32.
        /// </summary>
        private static readonly string[] _menuIcons =
        {
            "menu_wl_", "menu_issue_", "menu_calc_", "menu_datepicker_", "menu_arch_", "menu_period_",
            "menu_exch_", "menu_map_", "menu_logout_", "menu_user_", "menu_settings_", "menu_about_",
            "menu_stock_", "menu_saved_query_", "menu_new_issues_", "menu_issuer_report_", "menu_point_",
            "menu_recalculate_", "menu_index_"
        };

        /// <summary>
        /// For example, "menu_calc_" becomes "menu_calc_active" and "menu_calc_disabled";
        /// ToDictionary throws on a repeated name, which would fail the whole type's
        /// initialization.
        /// </summary>
        private static readonly Dictionary<string, Size> _images = _menuIcons
            .SelectMany(c => new[] { c + "active", c + "disabled" })
            .Concat(new[] { "menu_support_active", "menu_mailing_active" })
            .ToDictionary(c => c, c => new Size(32, 32));

        private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>
        {
            ["HttpException_ClientError"] = "Client error. Status code: {0}",
            ["HttpException_SeverError"] = "Server error. Status code: {0}"
        };

        /// <summary>
        /// Runs after the field initializers, so _images already exists here; the indexer adds the
        /// logo entry.
        /// </summary>
        static Resources()
        {
            _images["galnerel_logo"] = new Size(230, 48);
        }

        internal static ResourceManager ResourceManager { get; } = new PlaceholderResourceManager();

        /// <summary>
        /// GetObject builds a new Bitmap on each call, so each read of this property returns a
        /// separate instance.
        /// </summary>
        internal static Bitmap galnerel_logo => (Bitmap)ResourceManager.GetObject("galnerel_logo");

        internal static string HttpException_ClientError => ResourceManager.GetString("HttpException_ClientError");

        internal static string HttpException_SeverError => ResourceManager.GetString("HttpException_SeverError");

        private class PlaceholderResourceManager : ResourceManager
        {
            public override object GetObject(string name)
            {
                return GetObject(name, null);
            }

            public override object GetObject(string name, CultureInfo culture)
            {
                // Images are checked before strings, so a name present in both tables would come
                // back as a Bitmap of the stored size, never as text.
                if (_images.TryGetValue(name, out var size))
                    return new Bitmap(size.Width, size.Height);

                // A name that is not an image falls through to the string table, so GetObject on
                // an error-text name returns that format string.
                return GetString(name, culture);
            }

            public override string GetString(string name, CultureInfo culture)
            {
                // The culture is ignored: every culture gets the same English text, with "{0}"
                // left for the caller to fill in with the status code.
                return _strings.TryGetValue(name, out var value) ? value : null;
            }
        }
    }
}
