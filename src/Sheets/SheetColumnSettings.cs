/*
 * Holds a list of column formatting kinds plus optional digit counts, and applies them to an Excel
 * range in one pass. Sheet code builds one instance per column style and shares it across every
 * row of that column. Formats are applied in list order, so a later alignment overrides an earlier
 * one. The digit-count properties only matter for the Numeric and Percents kinds.
 */
using System;
using System.Collections.Generic;
using ZenteVex.Sheets.Helpers;
using Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс управляет настройками колонки
    /// </summary>
    public class SheetColumnSettings
    {
        #region Properties

        /// <summary>
        /// Форматы колонок
        /// </summary>
        public List<EColumnFormattingType> Formats { get; set; }

        /// <summary>
        /// Фиксированное количество символов в числовом поле
        /// </summary>
        public int? FixedNumericLength { get; set; }

        /// <summary>
        /// Максимальное количество символов в числовом поле
        /// </summary>
        public int? MaxNumericLength { get; set; }

        /// <summary>
        /// Минимальное количество символов в числовом поле
        /// </summary>
        public int? MinimumNumericLength { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public SheetColumnSettings(params EColumnFormattingType[] formats)
        {
            // A call with no arguments, or with an explicit null array, still yields an empty
            // list, so Use can iterate without a null check and simply changes nothing.
            if(formats == null || formats.Length == 0)
            {
                Formats = new List<EColumnFormattingType>();
            }
            else
            {
                // The array is copied into a new list, so later changes to the caller's array do
                // not affect these settings.
                Formats = new List<EColumnFormattingType>(formats);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Использовать настройки
        /// </summary>
        /// <param name="range"></param>
        public virtual void Use(Range range)
        {
            // Each entry writes straight to the range. With Right followed by Numeric both set
            // right alignment, and with Left then Center the last one wins.
            foreach(EColumnFormattingType format in Formats)
            {
                switch(format)
                {
                    case EColumnFormattingType.Center:
                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        break;
                    case EColumnFormattingType.Left:
                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        break;
                    case EColumnFormattingType.Right:
                        range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        break;
                    case EColumnFormattingType.AutoSize:
                        // AutoFit works on the whole column, not just the given cells, so the
                        // width depends on what the column already holds at the moment Use runs.
                        range.EntireColumn.AutoFit();
                        break;
                    case EColumnFormattingType.Date:
                        range.NumberFormat = CellFormatHelper.ToDate();
                        break;
                    case EColumnFormattingType.Numeric:
                        range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        // Digit settings are checked in priority order: a fixed count first, then
                        // the pair of maximum and minimum, then a minimum alone, then the helper's
                        // default. A maximum set without a minimum falls through to the default.
                        if (FixedNumericLength != null)
                        {
                            range.NumberFormat = CellFormatHelper.ToFixedNumeric(FixedNumericLength.Value);
                        }
                        else if(MaxNumericLength != null && MinimumNumericLength != null)
                        {
                            range.NumberFormat = CellFormatHelper.ToNumeric(MaxNumericLength.Value, MinimumNumericLength.Value);
                        }
                        else if(MinimumNumericLength != null)
                        {
                            range.NumberFormat = CellFormatHelper.ToMinimumNumeric(MinimumNumericLength.Value);
                        }
                        else
                        {
                            range.NumberFormat = CellFormatHelper.ToMinimumNumeric();
                        }
                        break;
                    case EColumnFormattingType.IntNumeric:
                        range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        range.NumberFormat = CellFormatHelper.ToIntNumeric();
                        break;
                    case EColumnFormattingType.Time:
                        range.NumberFormat = CellFormatHelper.ToTime();
                        break;
                    #region Percents
                    case EColumnFormattingType.Percents:
                        range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        // Without a fixed count the percent gets one decimal place; here
                        // FixedNumericLength serves as the number of zeros after the decimal
                        // point.
                        int totalLen = FixedNumericLength ?? 1;
                        // A negative minimum switches to a signed three-section format,
                        // positive;negative;zero. With FixedNumericLength 2 the loop builds 0.00
                        // and the result is +0.00%;-0.00%;0%, so gains show a plus sign and an
                        // exact zero shows as 0%.
                        if(MinimumNumericLength != null && MinimumNumericLength < 0)
                        {
                            string fmt = "0.";
                            for(int j = 0; j < totalLen; j++)
                            {
                                fmt += "0";
                            }
                            range.NumberFormat = "+" + fmt + "%;-" + fmt + "%;0%"; 
                        }
                        else
                        {
                            range.NumberFormat = range.NumberFormat = CellFormatHelper.ToPercent(digitsCount: totalLen);
                        }
                        break;
                    #endregion
                }
            }
        }

        #endregion
    }
}
