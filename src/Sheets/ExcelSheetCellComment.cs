/*
 * Value type holding a note's cell, key, optional size and font settings.
 */
namespace ZenteVex.Sheets
{
    /// <summary>
    /// Struct that contains all needed data to properly add comment to Excel Sheet Cell
    /// </summary>
    public struct ExcelSheetCellComment
    {
        public string Cell;
        public string Key;
        /// <summary>
        /// Null means no size given.
        /// </summary>
        public float? Width;
        public float? Height;
        public bool isFontBold;
        public int FontSize;
    }
}
