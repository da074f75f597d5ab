/*
 * Creates, caches and styles named Excel cell styles in the active workbook, one per
 * EGalnerelCellStyle value, each named by the value's enum name. CollectGalnerelStyles refills the
 * cache from styles already in the workbook. GetStyle then takes a style from the cache, adding it
 * to the workbook when missing, and sets its font, fill and alignment. A cached style that no
 * longer answers for its name is dropped from the cache and added again through DeleteAndAddStyle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ZenteVex.Sheets.Helpers
{

    public class CellStyleHelper
    {
        /// <summary>
        /// Maps each enum value to its workbook style object. An instance keeps this cache until
        /// the next CollectGalnerelStyles call clears it.
        /// </summary>
        private readonly Dictionary<EGalnerelCellStyle, Microsoft.Office.Interop.Excel.Style> _dicAddedStyles = new Dictionary<EGalnerelCellStyle, Microsoft.Office.Interop.Excel.Style>();
        /// <summary>
        /// Every defined enum value, used to reject names that parse but are not defined members.
        /// </summary>
        private static readonly EGalnerelCellStyle[] _arrStyles = (EGalnerelCellStyle[])System.Enum.GetValues(typeof(EGalnerelCellStyle));

        /// <summary>
        /// Получить стиль по имени, при необходимости добавляет
        /// </summary>
        /// <param name="styleGalnerel">Стиль Galnerel</param>
        /// <returns>Стиль</returns>
        public Microsoft.Office.Interop.Excel.Style GetStyle(EGalnerelCellStyle styleGalnerel)
        {
            var estyle = AddStyleIfNeed(styleGalnerel);

            // All settings are rewritten on every call, so a style edited in the workbook is
            // reset. Any exception while setting them is swallowed, and the style is returned with
            // whatever settings were applied before the failure.
            try
            {
                // Arial is applied to every style; enum values without a case below get only this.
                estyle.Font.Name = "Arial";

                switch (styleGalnerel)
                {
                    case EGalnerelCellStyle.GalnerelStyleHeader:
                        estyle.Font.Size = 11;
                        estyle.Font.Bold = true;
                        estyle.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        estyle.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        break;
                    case EGalnerelCellStyle.GalnerelStyleClear:
                        estyle.Font.Size = 10;
                        break;
                    case EGalnerelCellStyle.GalnerelStyleOne:
                        estyle.Font.Size = 10;
                        estyle.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        estyle.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        break;
                    case EGalnerelCellStyle.GalnerelStyleTwo:
                        estyle.Font.Size = 10;
                        estyle.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(242, 242, 242));
                        estyle.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        estyle.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        break;
                    case EGalnerelCellStyle.GalnerelStyleThree:
                        estyle.Font.Size = 10;
                        estyle.Font.Color = ColorTranslator.ToOle(Color.White);
                        estyle.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(31, 78, 120));
                        estyle.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        estyle.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        break;
                    case EGalnerelCellStyle.GalnerelStyleFour:
                        estyle.Font.Size = 10;
                        estyle.Font.Bold = true;
                        estyle.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        estyle.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        break;
                }
            }
            catch
            {
            }

            return estyle;
        }

        /// <summary>
        /// Собираем и запоминаем созданные метаданные
        /// </summary>
        public void CollectGalnerelStyles()
        {
            _dicAddedStyles.Clear();

            // With no active workbook, the cache stays empty.
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null) return;

            foreach (Microsoft.Office.Interop.Excel.Style estyle in Globals.ThisAddIn.Application.ActiveWorkbook.Styles)
            {
                // Enum.TryParse is case-sensitive here and also accepts numeric strings, so a
                // style named by a number parses too. The Contains check below drops numbers that
                // are not defined members.
                if (!System.Enum.TryParse(estyle.Name, out EGalnerelCellStyle styleGalnerel)) continue;

                if (!_arrStyles.Contains(styleGalnerel)) continue;

                // Dictionary.Add throws if two workbook styles map to the same value, for example
                // one named by the member and one by its number.
                _dicAddedStyles.Add(styleGalnerel, estyle);
            }
        }

        /// <summary>
        /// Добавляет стиль
        /// </summary>
        private void AddStyle(EGalnerelCellStyle styleGalnerel)
        {
            // On a cache hit nothing is added, so the workbook is only touched on a miss. A miss
            // requires an active workbook.
            if (_dicAddedStyles.ContainsKey(styleGalnerel)) return;

            var styles = Globals.ThisAddIn.Application.ActiveWorkbook.Styles;
            Microsoft.Office.Interop.Excel.Style estyle;
            try
            {
                // A style with this name may already exist in the workbook.
                estyle = styles[styleGalnerel.ToString()];
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                estyle = styles.Add(styleGalnerel.ToString());
            }
            _dicAddedStyles.Add(styleGalnerel, estyle);
        }

        /// <summary>
        /// Добавляет стиль, если на странице не хватает стилее
        /// </summary>
        private Microsoft.Office.Interop.Excel.Style AddStyleIfNeed(EGalnerelCellStyle styleGalnerel)
        {
            AddStyle(styleGalnerel);
            var estyle = _dicAddedStyles[styleGalnerel];

            try
            {
                // Reading Name probes the cached COM object. An empty name or an exception means
                // it no longer stands for a live style, so the style is rebuilt.
                if (string.IsNullOrEmpty(estyle.Name))
                {
                    estyle = DeleteAndAddStyle(styleGalnerel);
                }
            }
            catch (System.Exception)
            {
                estyle = DeleteAndAddStyle(styleGalnerel);
            }

            return estyle;
        }

        /// <summary>
        /// Удаляет при наличии стиль с таким именем
        /// </summary>
        /// <param name="styleGalnerel">Стиль Galnerel</param>
        private void DeleteStyle(EGalnerelCellStyle styleGalnerel)
        {
            // Only the cache entry is removed; the style in the workbook is left as it is.
            if (_dicAddedStyles.ContainsKey(styleGalnerel))
            {
                _dicAddedStyles.Remove(styleGalnerel);
            }
        }

        /// <summary>
        /// Удаляет стиль с таким именем, если это возможно
        /// </summary>
        /// <param name="styleGalnerel">Стиль Galnerel</param>
        /// <returns>Стиль</returns>
        private Microsoft.Office.Interop.Excel.Style DeleteAndAddStyle(EGalnerelCellStyle styleGalnerel)
        {
            // Removing the entry first makes the following AddStyleIfNeed miss the cache and take
            // the workbook style with that name, or call Styles.Add for a new style.
            DeleteStyle(styleGalnerel);
            var estyle = AddStyleIfNeed(styleGalnerel);
            Logger.Instance.Debug($"Пересоздали стиль: {styleGalnerel}", "CellStyleHelper", 0, 1);
            return estyle;
        }
    }
}
