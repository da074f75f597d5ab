/*
 * Counters and row bounds for writing a large result to a sheet page by page.
 */
namespace ZenteVex.Sheets.Includes
{
    public struct PaginationData
    {
        /// <summary>
        /// Every field is a public int, so a default value starts all counters and rows at zero.
        /// </summary>
        public int countItems;
        public int countProcessedItems;
        public int counterReset;

        // Count Blocks that parse by GALNEREL
        public int countBlocksToOutput;

        // Info about Excel sheet data
        public int columnStart, columnLast;

        // First data row
        public int rowStart;

        // Last written row
        public int rowLastWrite;

        // Current processing row
        public int rowCurrent;
    }
}
