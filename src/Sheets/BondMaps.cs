using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Includes;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;

namespace ZenteVex.Sheets
{
	/// <summary>
	/// Правила форматирования сложных карт рынка
	/// </summary>
	public sealed class BondMaps : BondMapsBase
	{
		/// <summary>
		/// The translation dictionary is named after the class, "BondMaps", which is also the name
		/// the benchmark sheet uses.
		/// </summary>
		public BondMaps()
		{
			_i18NDictionary = new Dictionary(this.GetType().Name);
			AddSheet("GalnerelMap", true);
		}

		/// <summary>
		/// Гетер ширины столбцов.
		/// </summary>
		protected override List<float> ListCellsWidth => new List<float>()
		{
			31.29F, 22.14F, 10.57F, 11.57F, 17.43F, 13.71F, 12.86F, 12.86F, 12.57F, 11.86F,
			11.86F, -1, 11.86F, 11.86F
		};

		/// <summary>
		/// Гетер высоты рядов.
		/// </summary>
		protected override List<float> ListCellsHeight => new List<float>()
		{
			30F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F,
			15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F, 15F
		};

        /// <summary>
        /// The fourteen title keys follow the same order as the fourteen fields in ProcessTask, so
        /// each title sits above its column.
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
		{
			"issue", "isin", "maturity", "put_call", "stock_exchange", "date", "indicative_price",
			"indicative_price_type", "ytm_effective", "ytm_effective_offert", "indicative_yield_type", "aci",
			"duration", "dur_to"
		};

        protected override void ProcessTask(List<Dictionary<string, string>> listOfBondmapEmissionsItems, string bondMapName, string chartName)
        {
			Logger.Instance.Debug("Запущен поток для обновления данных по картам рынка");

			//******************************** Разметка
			ExcelRange = (Excel.Range)((Excel.Worksheet)ExcelSheet).Range["A23", "D23"];

			// The header is merged across A23:D23 and shows the translated "bondmap" word followed
			// by the map name.
			ExcelRange.Merge(Type.Missing);
			ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
			ExcelRange.Value2 = _i18NDictionary.GetTranslation("bondmap") + " " + bondMapName;
			ClearChart(_chart, chartName);

			// Создаём графики
			if ((listOfBondmapEmissionsItems != null) && (listOfBondmapEmissionsItems.Count > 0))
			{
				_chart = GetContentChart(bondMapName, chartName);
			}

			// Set content
			List<string> fields = new List<string>() { "document", "isin_code", "maturity_date", "offert_date", "trading_ground_name", "date", "indicative_price", "indicative_price_type", "indicative_yield", "_", "indicative_yield_type", "nkd", "dur", "dur_to" };
			// The lists are registered by the formatting type passed below, not by their names.
			// The left-aligned list gets AutoSize, the right-aligned list gets Numeric and the
			// maturity/offer/date list gets Date.
			List<string> columnsWithLeftAlignment = new List<string>() {"document", "trading_ground_name"};
			List<string> columnsWithCenter = new List<string>() {"isin_code", "maturity_date", "offert_date", "date", "indicative_price_type", "indicative_yield_type"};
			List<string> columnsWithRightAlignment = new List<string>() {"indicative_price", "indicative_yield", "_", "nkd", "dur", "dur_to"};
			List<string> columnsNumericFormatting = new List<string>() { "maturity_date", "offert_date", "date" };
			// Each field keeps its integer after being rekeyed to a column letter: price 4, yield
			// 2, "_" 4, dur and dur_to 1.
			Dictionary<string, int> columnsWithFixedNumericLengthAndRoundMethod = new Dictionary<string, int>()
			{
				{"indicative_price", 4 },
				{"indicative_yield", 2 },
				{"_", 4 },
				{"dur", 1 },
				{"dur_to", 1 },
			};
			Dictionary<string, int> columnsWithMinimumNumericLength = new Dictionary<string, int>()
			{
				{"nkd", 2 }
			};

			List<string> columnsWithLeftAlignmentLetters = ((List<string>)columnsWithLeftAlignment).Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
			List<string> columnsWithCenterLetters = ((List<string>)columnsWithCenter).Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
			List<string> columnsWithRightAlignmentLetters = ((List<string>)columnsWithRightAlignment).Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
			List<string> columnsNumericFormattingLetters = ((List<string>)columnsNumericFormatting).Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
			Dictionary<string, int> columnsWithFixedNumericLengthAndRoundMethodLetter = columnsWithFixedNumericLengthAndRoundMethod.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);
			Dictionary<string, int> columnsWithMinimumNumericLengthLetter = columnsWithMinimumNumericLength.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);

			SetFormattingForColumns(ColumnFormattingType.AutoSize, columnsWithLeftAlignmentLetters);
			SetFormattingForColumns(ColumnFormattingType.Center, columnsWithCenterLetters);
			// Columns G, I, J, L, M and N get Numeric formatting, which is what sends them through
			// the conversion path in the row loop.
			SetFormattingForColumns(ColumnFormattingType.Numeric, columnsWithRightAlignmentLetters);
			// The maturity, offer and date columns (C, D and F) get Date formatting, so their
			// values are converted from Unix timestamps during the loop.
			SetFormattingForColumns(ColumnFormattingType.Date, columnsNumericFormattingLetters);
			SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, columnsWithFixedNumericLengthAndRoundMethodLetter);
			SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, columnsWithMinimumNumericLengthLetter);
			
			if ((listOfBondmapEmissionsItems != null) && (listOfBondmapEmissionsItems.Count > 0))
			{
				Logger.Instance.Debug("Данные для обновления карт рынка найдены, обрабатываем");
				// Rows start at 26, matching the chart ranges. fields.Count + 1 gives 15.
				PaginationInitialize(listOfBondmapEmissionsItems.Count, 26, 1, fields.Count + 1, 100);
				PaginationCleanWorkspace();

				// Обработка строк
				foreach (Dictionary<string, string> bondmapEmissionItem in listOfBondmapEmissionsItems)
				{
					int key = 0;

					// Items whose yield type is Coupon are skipped through PaginationSkipItem, and
					// no cells are written for them.
					string indicativeYieldType = string.Empty;
					if (bondmapEmissionItem.ContainsKey("indicative_yield_type"))
					{
						indicativeYieldType = bondmapEmissionItem["indicative_yield_type"];
						if (indicativeYieldType == "Coupon")
						{
							PaginationSkipItem();
							continue;
						}
					}

					string indicativeYield = string.Empty;
					if (bondmapEmissionItem.ContainsKey("indicative_yield"))
					{
						indicativeYield = bondmapEmissionItem["indicative_yield"];
					}

					foreach (string field in fields)
					{
						string excelColumnRealName = GetExcelColumnName(key + 1);
						PaginationSetValueForColumn(key, "");

						// "_" is not a key in the item, so it is let through explicitly to receive
						// the routed yield.
						if ((bondmapEmissionItem.ContainsKey(field)) || (field == "_"))
                        {
							string returnValue = string.Empty;

							if ((field == "_") && (indicativeYieldType == "Offer" || indicativeYieldType == "Put/Call"))
							{
								returnValue = indicativeYield;
							}
							else
							{
								if (field == "indicative_yield")
								{
									if (indicativeYieldType == "Offer" || indicativeYieldType == "Put/Call")
									{
										returnValue = string.Empty;
									}
									else
									{
										returnValue = indicativeYield;
									}
								}
								else if (bondmapEmissionItem.ContainsKey(field))
								{
									returnValue = bondmapEmissionItem[field];
								}
							}

							//Если значение не задано, то пропускаем его
							if ((returnValue == string.Empty) || (returnValue == "0") || (returnValue == null))
							{
								key++;
								continue;
							}

							if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, excelColumnRealName))
							{
								if (field == "dur" || field == "dur_to")
                                {
									// dur and dur_to arrive in days and are turned into years, for
									// example 1095 becomes 3. A value that cannot be parsed
									// becomes "0".
									returnValue = Utils.TryConvertToDouble(returnValue, out double intDays) ? (intDays / 365).ToString() : "0";
								}

								if (field == "indicative_yield" || field == "_")
								{
									// Yields are scaled to percent, for example 0.085 becomes 8.5.
									// A value that cannot be parsed becomes "0".
									returnValue = Utils.TryConvertToDouble(returnValue, out double tmpVal) ? (tmpVal * 100).ToString() : "0";
								}

								// Для листа Chg кол-во знаков после запятой уже вычислено, поэтому не передаём его
								returnValue = Utils.ToDoubleString(returnValue);
							}

							if (IsExistsFormattingInColumn(ColumnFormattingType.Date, excelColumnRealName))
							{
								// Date columns are never registered as Numeric, so a value goes
								// through either this conversion or the numeric one, not both.
								returnValue = Utils.UnixTimeStampToMySqlFormat(returnValue);
							}

							PaginationSetValueForColumn(key, returnValue);
						}
						key++;
					}

					PaginationAddStyleForRow(0);

					PaginationNextItem();
				}

				PaginationApplyStyles();
				PaginationApplyFormatting();

				// Invoke blocks the loading thread until the chart has been filled on the
				// dispatcher thread, where SetContentChartData must run.
				if (_chart != null)
				{
					Logger.Instance.Debug("Строим график на основе полученных данных");
					// Из-за того, что весь контент заполняется через отдельный поток, 
					// нужно запустить метод в основном потоке
					_myDispatcher.Invoke(() => {
						SetContentChartData(_chart, _isRemoveOutliers, _isShowLabels);
					});
                }

			}

			PrepareSheetAfterLoading();
			Logger.Instance.Debug("Поток закончил обновление данных по картам рынка");

		}

		/// <summary>
		/// Устанавливает значение легенд и данные для графиков
		/// </summary>
		/// <param name="chart"></param>
		/// <param name="isRemoveOutliers"></param>
		/// <param name="isShowLabels"></param>
		private void SetContentChartData(Chart chart, bool isRemoveOutliers, bool isShowLabels)
		{
			// Both series span the same rows, from the first data row to the last, so each X range
			// lines up with its Y range.
			var firstRow = GetFirstDataRow();
			var lastRow = GetLastRow();

			Excel.Range values = ExcelSheet.Range[$"I{firstRow}", $"I{lastRow}"];
			Excel.Range xValues = ExcelSheet.Range[$"M{firstRow}", $"M{lastRow}"];

			Excel.SeriesCollection seriesCollection = (Excel.SeriesCollection)chart.SeriesCollection(Type.Missing);

			Excel.Series series1 = seriesCollection.NewSeries();
			series1.Values = values;
			series1.XValues = xValues;
			series1.Name = _i18NDictionary.GetTranslation("maturity");
			series1.MarkerStyle = Excel.XlMarkerStyle.xlMarkerStyleSquare;
			series1.MarkerBackgroundColor = _chartColor;
			series1.MarkerForegroundColor = _chartColor;
			// Leader lines, in the shared leader line color, join data labels that have been moved
			// away from their points.
			series1.HasLeaderLines = true;
			series1.LeaderLines.Border.Weight = Excel.XlBorderWeight.xlThin;
			series1.LeaderLines.Border.Color = _chartLeaderLinesColor;

			series1.Select();

			if (isShowLabels == true)
            {
				// When labels are enabled, the issue names in column A are attached to the points
				// through ShowLabelsOnChart.
				Excel.Range labels = ExcelSheet.Range[$"A{firstRow}", $"A{lastRow}"];

				// Задаём подписи
				ShowLabelsOnChart(series1, xValues, labels);
			}

			Excel.Series series2 = seriesCollection.NewSeries();
			// The second series plots offer or put/call yields from J against dur_to from N. Only
			// rows of those yield types have values in J.
			series2.Values = ExcelSheet.Range[$"J{firstRow}", $"J{lastRow}"];
			series2.XValues = ExcelSheet.Range[$"N{firstRow}", $"N{lastRow}"];
			series2.Name = _i18NDictionary.GetTranslation("put_call");
			series2.MarkerStyle = Excel.XlMarkerStyle.xlMarkerStyleTriangle;
			series2.MarkerBackgroundColor = _chartColor;
			series2.MarkerForegroundColor = _chartColor;

			series2.Select();
			// Selecting A1 after the series moves the sheet selection back to the top left.
			ExcelSheet.Range["A1"].Select();


			try
			{
				// Выбираем минимальное и максимальное значения для Y
				SetChartYAxis(chart, ExcelSheet.Range[$"I{firstRow}", $"J{lastRow}"], isRemoveOutliers);

			}
			catch (COMException)
			{
				// A failure while setting the axis is logged and the Y axis keeps its current
				// scale.
				Logger.Instance.Warning($"Unable to got mode from Range [I{firstRow} ; J{lastRow}]");
			}

			// Выбираем значения для оси Х
			try
			{
				// X limits are computed over both duration columns, M and N, so both series fit on
				// the X axis.
				SetChartXAxis(chart, ExcelSheet.Range[$"M{firstRow}", $"N{lastRow}"]);
			}
			catch (COMException)
			{
				Logger.Instance.Warning($"Unable to got mode from Range [M{firstRow} ; N{lastRow}]");
			}
		}
	}
}
