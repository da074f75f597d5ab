/*
 * Column formatting choices: alignment, auto-sizing, and date, time, percent and numeric display
 * kinds.
 */
namespace ZenteVex.Sheets
{
    public enum EColumnFormattingType
    {
        Center = 0, Left = 1,
        Right = 2, AutoSize = 3,
        Date = 4, Numeric = 5, FixedNumericLength = 6,
        MinimumNumericLength = 7, IntNumeric = 8,
        Time = 9, Percents = 10,
    }
}
