/*
 * Creates or reuses named cell styles in the active Excel workbook and sets their font, fill and
 * alignment. Each public getter calls AddStyleIfNeed, which checks the _addedStyles cache first,
 * then the workbook's Styles collection, and only then adds a new style. The getter rewrites the
 * style's properties on every call. The cache is keyed only by name, and CollectGalnerelStyles
 * rebuilds it from the active workbook's styles whose names appear in _stylesName. If a cached
 * style no longer reports a name, it is dropped from the cache and looked up or created again.
 */
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace ZenteVex.Sheets.Helpers
{
    public class CellStyle
    {
        /// <summary>
        /// The style names this class manages. CollectGalnerelStyles picks up only workbook styles
        /// with one of these names.
        /// </summary>
        static List<string> _stylesName = new List<string>() { "GalnerelStyleHeader", "GalnerelStyleClear", "GalnerelStyleOne", "GalnerelStyleTwo", "GalnerelStyleThree", "GalnerelStyleFour" };
        /// <summary>
        /// A per-instance cache from style name to the workbook style object, filled by AddStyle
        /// and CollectGalnerelStyles.
        /// </summary>
        private Dictionary<string, Excel.Style> _addedStyles = new Dictionary<string, Excel.Style>();
		
        public Excel.Style GetHeaderStyle()
        {
            Excel.Style style = AddStyleIfNeed("GalnerelStyleHeader");
            // Any exception while setting the properties is caught. The style is then returned
            // with whatever settings were applied before the exception.
            try
            {
                style.Font.Name = "Arial";
                style.Font.Size = 11;
                style.Font.Bold = true;
                style.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                style.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            }
            catch (System.Exception exc)
            {
            }
            return style;
        }

        public Excel.Style GetClearStyle()
        {
            Excel.Style style = AddStyleIfNeed("GalnerelStyleClear");
            try
            {
                style.Font.Name = "Arial";
                style.Font.Size = 10;
            }
            catch (System.Exception exc)
            {
            }
            return style;
        }

        public Excel.Style GetTypeOneStyle()
        {
            Excel.Style style = AddStyleIfNeed("GalnerelStyleOne");
            try
            {
                style.Font.Name = "Arial";
                style.Font.Size = 10;

                style.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                style.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            }
            catch (System.Exception exc)
            {
            }
            return style;
        }
        public Excel.Style GetTypeTwoStyle()
        {
            Excel.Style style = AddStyleIfNeed("GalnerelStyleTwo");
            try
            {
                style.Font.Name = "Arial";
                style.Font.Size = 10;
                // A light grey fill, converted to the OLE color value that Excel expects.
                style.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(242, 242, 242));

                style.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                style.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            }
            catch (System.Exception exc)
            {
            }
            return style;
        }

        public Excel.Style GetTypeThreeStyle()
        {
            Excel.Style style = AddStyleIfNeed("GalnerelStyleThree");
            try
            {
                style.Font.Name = "Arial";
                style.Font.Size = 10;
                style.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White);
                // White text on a dark blue fill. Unlike the other styles, this one is centred
                // horizontally.
                style.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(31, 78, 120));

                style.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                style.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            }
            catch (System.Exception exc)
            {
            }
            return style;
        }

        public Excel.Style GetTypeFourStyle()
        {
            Excel.Style style = AddStyleIfNeed("GalnerelStyleFour");
            try
            {
                style.Font.Name = "Arial";
                style.Font.Size = 10;
                style.Font.Bold = true;

                style.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                style.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            }
            catch (System.Exception exc)
            {
            }
            return style;
        }

        public void CollectGalnerelStyles()
        {
            _addedStyles.Clear();
            // Without an active workbook, the cache is left empty.
            if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
            {
                foreach (Excel.Style style in Globals.ThisAddIn.Application.ActiveWorkbook.Styles)
                {
                    if (_stylesName.Contains(style.Name))
                    {
                        _addedStyles.Add(style.Name, style);
                    }
                }
            }
        }

        private void DeleteStyle(string styleName)
        {
            if (VerifyStyle(styleName))
            {
                _addedStyles.Remove(styleName);
            }
        }
        private bool VerifyStyle(string styleName)
        {
            return _addedStyles.ContainsKey(styleName);
        }
        /// <summary>
        /// Assumes there is an active workbook, because its Styles collection is read without a
        /// check.
        /// </summary>
        private void AddStyle(string styleName)
        {
            if (!VerifyStyle(styleName))
            {
                var styles = Globals.ThisAddIn.Application.ActiveWorkbook.Styles;
                Excel.Style _currentStyle;
                try
                {
                    // A style with this name may already exist in the workbook.
                    _currentStyle = styles[styleName];
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // The indexer throws a COMException when the workbook has no style with this
                    // name. Only then is a new style added, so an existing style is reused instead
                    // of duplicated.
                    _currentStyle = styles.Add(styleName);
                }
                _addedStyles.Add(styleName, _currentStyle);
            }
        }

        private Excel.Style DeleteAndAddStyle(string styleName)
        {
            // DeleteStyle removes only the cache entry. The workbook style stays, and
            // AddStyleIfNeed then fetches it again by name or adds it.
            DeleteStyle(styleName);
            var style = AddStyleIfNeed(styleName);
            Logger.Instance.Debug($"Пересоздали стиль:{styleName}", nameof(CellStyle));
            return style;
        }

        private Excel.Style AddStyleIfNeed(string styleName)
        {
            AddStyle(styleName);
            var style = _addedStyles[styleName];
            try
            {
                // An empty name, or an exception while reading the name, marks the cached object
                // as unusable. The style is then fetched again through DeleteAndAddStyle.
                if (string.IsNullOrEmpty(style.Name))
                {
                    style = DeleteAndAddStyle(styleName);
                }
            }
            catch (System.Exception)
            {
                style = DeleteAndAddStyle(styleName);
            }
            return style;
        }
    }
}
