/*
 * Provides a reusable buffer that collects cell values row by row, so that a large output can be
 * written to the sheet in blocks instead of cell by cell. Initialize must be called first: it sets
 * the flag that SetValueForColumn checks, builds PaginationData with its counters and bounds,
 * sizes the block array and clears the dictionaries left over from earlier use.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.Sheets.Includes
{
    /// <summary>
    /// Класс пагинирования, позволяющий при обработке большого количества значений выполнить их вывод в несколько приемов
    /// </summary>
    public class Pagination
    {
        /// <summary>
        /// Представляет основную структуру данных для пагинации, она заполняется в методе Initialize
        /// </summary>
        public PaginationData Data;

        /// <summary>
        /// Both dictionaries are emptied on every Initialize, so their contents belong to one
        /// output run only.
        /// </summary>
        public Dictionary<int, List<int>> dicStylesForBlocks = new Dictionary<int, List<int>>();
        public Dictionary<string, SheetColumnSettings> dicCellsSettings = new Dictionary<string, SheetColumnSettings>();

        /// <summary>
        /// Массив, в котором хранятся данные для вывода одним блоком
        /// </summary>
        public object[,] arrRowsData;

        public int rowCurrent;
        public int columnCurrent;

        /// <summary>
        /// Флаг инициализации, если false - вывод данных в пагинатор не выполняется ни каким образом
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Инициализация перед выполнением основной работы:
        /// необходимо определить, будет ли использоваться перенос колонок на следующую строку, в случае использования - 
        /// выполнить дополнительные расчеты
        /// </summary>
        public void Initialize(int itemsCount, int startRow, int startColumn, int lastColumn, int outputRowCount = 100)
        {
            Logger.Instance.Debug($"Инициализируем пагинацию");

            IsInitialized = true;
            Data = new PaginationData()
            {
                countItems = itemsCount,
                countProcessedItems = 0,
                counterReset = 0,
                countBlocksToOutput = outputRowCount,
                columnStart = startColumn,
                columnLast = lastColumn,
                rowStart = startRow,
                rowLastWrite = startRow,
                rowCurrent = startRow
            };

            // The array has one more row than the block size and one column per sheet column,
            // bounds included. For example, a block size of 100 over columns 1 to 40 gives a 101 ×
            // 40 array.
            arrRowsData = new object[Data.countBlocksToOutput + 1, Data.columnLast - Data.columnStart + 1];

            // The cursors start at zero; they are array positions, not sheet coordinates.
            rowCurrent = columnCurrent = 0;

            dicStylesForBlocks.Clear();
            dicCellsSettings.Clear();
        }

        public void SetValueForColumn(int columnNumber, string value = "")
        {
            if (!IsInitialized)
                throw new InvalidOperationException("Pagination is not initialized!");

            // The value goes into the buffer row given by Data.counterReset. columnNumber is a
            // zero-based array index, which must lie between 0 and columnLast minus columnStart.
            arrRowsData[Data.counterReset, columnNumber] = value;
        }
    }

}
