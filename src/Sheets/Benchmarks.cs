/*
 * Loads a list of benchmark points into a worksheet and plots them as a smooth scatter chart.
 * ProcessBenchmarks prepares the sheet on the calling thread, saves that thread's dispatcher and
 * starts ProcessBenchmarksTask on the thread pool. The task writes a header in A23:E23 and
 * replaces any previous chart. It then writes the two fields duration and value into the first two
 * columns, one row per item, through the pagination helpers starting at row 26. The chart series
 * and axis limits are set through the saved dispatcher, so ProcessBenchmarks must have run before
 * the chart step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Includes;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;

namespace ZenteVex.Sheets
{
	/// <summary>
	/// Benchmarks.
	/// </summary>
	public sealed class Benchmarks : Main
	{
		/// <summary>
		/// Диспетчер для отправки сообщений в поток.
		/// </summary>
		private System.Windows.Threading.Dispatcher _myDispatcher;

		/// <summary>
		/// Цвет линий графика.
		/// (BGR). Например, 16711680 - это синий (FF 00 00).
		/// </summary>
		private readonly int _chartColor = 16711680; // синий

		/// <summary>
		/// Цвет текста на графике.
		/// </summary>
		private readonly int _chartFontColor;

		/// <summary>
		/// Translations come from the dictionary named "BondMaps", the same name the bond map sheet
		/// uses. Keys such as benchmark, y_axis_title and x_axis_title are therefore looked up
		/// there.
		/// </summary>
		public Benchmarks()
		{
			_i18NDictionary = new Dictionary("BondMaps");
			AddSheet("GalnerelBenchmark", true);
		}

        /// <summary>
        /// Гетер ширины столбцов.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>()
		{
			31.29F, 22.14F
		};

		/// <summary>
		/// Гетер высоты ряддов.
		/// </summary>
		protected override List<float> ListCellsHeight => new List<float>()
		{
			30F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F,
			15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F
		};

        /// <summary>
        /// The two title keys are in the same order as the fields duration and value, so each title
        /// sits above its data column.
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
		{
			"duration_benchmark", "yield_benchmark"
		};

		/// <summary>
		/// Titles go on row 25, directly above row 26, where the data rows start and where the
		/// chart ranges begin.
		/// </summary>
		protected override int SheetTitleRowIndex => 25;

		/// <summary>
		/// Each read of this property merges C1:D1 again before returning it, so reading it has a
		/// side effect on the sheet.
		/// </summary>
		protected override Excel.Range HeaderContactBlock
		{
			get
			{
				Excel.Worksheet xlWorkSheet2 = (Excel.Worksheet) ExcelSheet;
				Excel.Range xlRange2 = xlWorkSheet2.Range["C1", "D1"];
				xlRange2.Merge(Type.Missing);

				return xlRange2;
			}
		}

		/// <summary>
		/// Unlike the contact block, E1 is returned as a single cell without merging.
		/// </summary>
		protected override Excel.Range HeaderMailBlock
		{
			get
			{
				Excel.Worksheet xlWorkSheet2 = (Excel.Worksheet) ExcelSheet;
				Excel.Range xlRange2 = xlWorkSheet2.Range["E1"];

				return xlRange2;
			}
		}

		/// <summary>
		/// Обработка листа с бенчмарками.
		/// </summary>
		/// <param name="listOfBenchmarkItems"></param>
		/// <param name="benchmarkName"></param>
		/// <param name="benchmarkDate"></param>
		public void ProcessBenchmarks(List<Dictionary<string, string>> listOfBenchmarkItems, string benchmarkName, string benchmarkDate)
        {
			// Preparation runs synchronously on the caller's thread. The dispatcher is then
			// captured before Task.Run because the background task calls back through it. The task
			// is not awaited, so this method returns before any rows are written.
			PrepareSheetBeforeLoading();
			PrepareInterface();
			SetContentHeader();

			// Сохраняем текущий диспетчер.
			_myDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

			// Фоновый процесс на загрузку данных
			Task.Run(() => ProcessBenchmarksTask(listOfBenchmarkItems, benchmarkName, benchmarkDate, "benchmark"));
        }
		
		/// <summary>
		/// Наполнение листа контентом.
		/// </summary>
		/// <param name="listOfBenchmarkItems"></param>
		/// <param name="benchmarkName"></param>
		/// <param name="benchmarkDate"></param>
		/// <param name="chartName"></param>
		private void ProcessBenchmarksTask(List<Dictionary<string, string>> listOfBenchmarkItems, string benchmarkName, string benchmarkDate, string chartName)
        {
			Logger.Instance.Debug("Запущен поток для обновления данных по бенчмарку");

			//******************************** Разметка
			ExcelRange = (Excel.Range)((Excel.Worksheet)ExcelSheet).Range["A23", "E23"];

			// The merged A23:E23 cell gets the translated "benchmark" word, the name and the date
			// in brackets, for example "<benchmark> Name (benchmarkDate)".
			ExcelRange.Merge(Type.Missing);
			ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
			ExcelRange.Value2 = _i18NDictionary.GetTranslation("benchmark") + " " + benchmarkName + " (" + benchmarkDate + ")";
			// ClearChart removes the chart control by name and deletes the previous chart before a
			// new one is added under the same name.
			ClearChart(_chart, chartName);

			// Создаём графики
			if ((listOfBenchmarkItems != null) && (listOfBenchmarkItems.Count > 0))
			{
				// A chart is created only for a non-empty list. The chart data step further down
				// runs under the same condition.
				_chart = GetContentChart(benchmarkName, chartName);
			}

			// Set content
			List<string> fields = new List<string>() {"duration","value" };

			List<string> columnsWithCenter = new List<string>() {"duration", "value"};
			List<string> columnsNumericFormatting = new List<string>() { "duration", "value" };
			Dictionary<string, int> columnsWithFixedNumericLengthAndRoundMethod = new Dictionary<string, int>()
			{
				{"duration", 1 },
				{"value", 2 },
			};

			// Each field name is turned into a column letter through its position: duration has
			// index 0, which becomes column number 1.
			List<string> columnsToAutoSize = ((List<string>)columnsWithCenter).Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
			List<string> columnsNumericFormattingLetters = ((List<string>)columnsNumericFormatting).Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
			// The result is keyed by column letter and keeps each field's integer: 1 for duration
			// and 2 for value.
			Dictionary<string, int> columnsWithFixedNumericLengthAndRoundMethodLetter = columnsWithFixedNumericLengthAndRoundMethod.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);

			// Formatting is registered before any rows are written because the row loop asks
			// IsExistsFormattingInColumn whether to convert a value. Moving this step below the
			// loop would skip that conversion.
			SetFormattingForColumns(ColumnFormattingType.AutoSize, columnsToAutoSize);
			SetFormattingForColumns(ColumnFormattingType.Numeric, columnsNumericFormattingLetters);
			SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, columnsWithFixedNumericLengthAndRoundMethodLetter);

			if ((listOfBenchmarkItems != null) && (listOfBenchmarkItems.Count > 0))
			{
				Logger.Instance.Debug("Данные для обновления бенчмарка найдены, обрабатываем");
				// The 26 matches the first data row that the chart reads from (A26 and B26).
				// fields.Count + 1 gives 3.
				PaginationInitialize(listOfBenchmarkItems.Count, 26, 1, fields.Count + 1, 100);
				PaginationCleanWorkspace();

				// Обработка строк
				foreach (Dictionary<string, string> benchmarkItem in listOfBenchmarkItems)
				{
					// key is the zero-based column index and must advance once per field,
					// including fields that are skipped, to keep the columns aligned.
					int key = 0;
					foreach (string field in fields)
					{
						string excelColumnRealName = GetExcelColumnName(key + 1);
						// Fields are never empty here, so every column is first set to "". A
						// missing or skipped value therefore leaves the cell blank.
						if (field != string.Empty)
						{
							PaginationSetValueForColumn(key, "");
						}

						if (benchmarkItem.ContainsKey(field))
						{
							string returnValue = benchmarkItem[field];

							//Если значение не задано, то пропускаем его
							if ((string.IsNullOrEmpty(returnValue)) || (returnValue == "0"))
							{
								// Empty values and the literal "0" leave the cell blank. key is
								// still incremented so the next field lands in the next column.
								key++;
								continue;
							}

							if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, excelColumnRealName))
							{
								if (field == "duration")
                                {
									returnValue = Utils.TryConvertToDouble(returnValue, out double intDays) ? (intDays / 365).ToString() : "0";
								}

								// Для листа Chg кол-во знаков после запятой уже вычислено, поэтому не передаём его
								returnValue = Utils.ToDoubleString(returnValue);
							}

							PaginationSetValueForColumn(key, returnValue);
						}
						key++;
					}

					// The row style is queued and the cursor moves to the next item. Styles and
					// formatting are applied in bulk after the loop.
					PaginationAddStyleForRow(0);
					PaginationNextItem();
				}

				PaginationApplyStyles();
				PaginationApplyFormatting();

				// Chart data is set only after all rows are written, because the series read sheet
				// ranges down to GetLastRow.
				SetContentChartData();
            }

			// This runs even when the list is null or empty, so the sheet is always finished after
			// loading.
			PrepareSheetAfterLoading();
			Logger.Instance.Debug("Поток закончил обновление данных по бенчмарку");
		}


		/// <summary>
		/// Устанавливает значение легенд и данные для графиков
		/// </summary>
		private void SetContentChartData()
        {
			Logger.Instance.Debug("Строим график на основе полученных данных");
			// The last row is read on the background thread. Everything that touches the chart
			// below runs inside Invoke, which blocks this thread until the dispatcher thread has
			// finished.
			var lastRow = GetLastRow();

			// Из-за того, что весь контент заполняется через отдельный поток, 
			// нужно построить график в основном потоке
			_myDispatcher.Invoke(() =>
			{
				Excel.SeriesCollection seriesCollection = (Excel.SeriesCollection) _chart.SeriesCollection(Type.Missing);

				Excel.Series series1 = seriesCollection.NewSeries();
				// Y values come from column B and X values from column A, both from row 26 to the
				// last row. With a last row of 40 the series has 15 points.
				series1.Values = ((Excel.Worksheet)ExcelSheet).Range["B26", "B" + lastRow];
				series1.XValues = ((Excel.Worksheet)ExcelSheet).Range["A26", "A" + lastRow];
				series1.Format.Line.ForeColor.RGB = _chartColor;

				// Selecting the series and then A1 moves the sheet selection back to the top left.
				series1.Select();
				((Excel.Worksheet)ExcelSheet).Range["A1"].Select();

				// Выбираем минимальное и максимальное значения
				try
				{
					// The Y axis is set from the 95th and 5th percentiles of column B, so the most
					// extreme points may fall outside the plot. The limits are rounded outward,
					// for example 4.37 becomes 5 and 1.62 becomes 1. A percentile of zero leaves
					// that limit on Excel's automatic scale.
					var maximumRange = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(((Excel.Worksheet)ExcelSheet).Range["B26", "B" + lastRow], 0.95);
					var minimumRange = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(((Excel.Worksheet)ExcelSheet).Range["B26", "B" + lastRow], 0.05);
					Excel.Axis yAxis = (Excel.Axis)_chart.Axes(Excel.XlAxisType.xlValue);

					if (maximumRange != 0)
					{
						yAxis.MaximumScale = Math.Ceiling(maximumRange);
					}

					if (minimumRange != 0)
					{
						yAxis.MinimumScale = Math.Floor(minimumRange);
					}
				}
				catch (COMException)
				{
					// If a worksheet function call fails, the failure is logged and the Y axis
					// keeps its automatic scale.
					Logger.Instance.Warning("Unable to got mode from Range B" + lastRow + " B" + lastRow);
				}

				// Выбираем значения для оси Х
				try
				{
					// A percentile of 1 is the largest value in column A. It is rounded up for the
					// X maximum, for example 7.2 becomes 8, and the X minimum is always set to 0.
					var maximumRangeX = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(((Excel.Worksheet)ExcelSheet).Range["A26", "A" + lastRow], 1);
					Excel.Axis xAxis = (Excel.Axis)_chart.Axes(Excel.XlAxisType.xlCategory);

					if (maximumRangeX != 0)
					{
						xAxis.MaximumScale = Math.Ceiling(maximumRangeX);
					}
					xAxis.MinimumScale = 0;
				}
				catch (COMException)
				{
					Logger.Instance.Warning("Unable to got mode from Range A" + lastRow + " A" + lastRow);
				}
			});
		}

		/// <summary>
		/// Any exception while removing the control or deleting the chart is ignored, so clearing
		/// never stops the load. Callers pass chartName explicitly.
		/// </summary>
		private void ClearChart(Chart chart, string chartName = "bondMap")
		{
			try
			{
				// Удаляем график
				if (VstoSheet.Controls.Contains(chartName))
				{
					VstoSheet.Controls.Remove(chartName);
				}
				if (chart != null) chart.Delete();
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// Получить стандартный график.
		/// </summary>
		/// <returns></returns>
		private Chart GetContentChart(string chartTitle, string chartName = "benchmark")
		{
			// Устанавливаем данные для графиков
			string strFontName = "Arial";

			// Add chart
			Chart chart = VstoSheet.Controls.AddChart(5.0, 36.0, 300.0, 300.0, chartName);
			// The chart shows a title but no legend, because it has a single series.
			chart.HasTitle = true;
			chart.HasLegend = false;

			// Аддитивный заголовок
			chart.ChartTitle.Text = chartTitle;
			chart.ChartTitle.Font.Name = strFontName;
			chart.ChartTitle.Font.Size = 14;
			chart.ChartTitle.Font.Color = _chartFontColor;

			// Устанвока типа графика
			chart.ChartType = Excel.XlChartType.xlXYScatterSmoothNoMarkers;

			// Установка размера грфика
			// Вес графика
			chart.ChartArea.Width = 800;
			// Высота графика
			chart.ChartArea.Height = 300;

			// Настройка оси Y
			var yAxis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
			// The Y axis gets a translated title, major gridlines and the same font settings as
			// the chart title.
			yAxis.HasTitle = true;
			yAxis.AxisTitle.Font.Name = strFontName;
			yAxis.AxisTitle.Font.Size = 9;
			yAxis.AxisTitle.Font.Color = _chartFontColor;
			yAxis.AxisTitle.Text = _i18NDictionary.GetTranslation("y_axis_title");
			yAxis.HasMajorGridlines = true;

			yAxis.TickLabels.Font.Name = strFontName;
			yAxis.TickLabels.Font.Size = 10;
			yAxis.TickLabels.Font.Color = _chartFontColor;

			// Настройка оси X
			var xAxis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
			// The X axis uses the same font and gridline settings as the Y axis, with its own
			// translated title.
			xAxis.HasTitle = true;
			xAxis.AxisTitle.Font.Name = strFontName;
			xAxis.AxisTitle.Font.Size = 9;
			xAxis.AxisTitle.Font.Color = _chartFontColor;
			xAxis.AxisTitle.Text = _i18NDictionary.GetTranslation("x_axis_title");
			xAxis.HasMajorGridlines = true;

			xAxis.TickLabels.Font.Name = strFontName;
			xAxis.TickLabels.Font.Size = 10;
			xAxis.TickLabels.Font.Color = _chartFontColor;

			// The caller stores the returned chart in _chart, and SetContentChartData later adds
			// the series to it.
			return chart;
		}
	}
}
