/*
 * Builds an Excel worksheet listing trading floors. The overridden properties supply column
 * widths, row heights, header keys and header cells for the base sheet logic. ProcessTradingFloors
 * prepares the sheet and header on the calling thread, then hands the rows to a background task.
 * That task writes each item's fields in a fixed column order through the base pagination helpers
 * and finishes with PrepareSheetAfterLoading. If it throws, a continuation logs the exception and
 * also calls PrepareSheetAfterLoading.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Sheets.Includes;
using System;
using System.Reflection;

namespace ZenteVex.Sheets
{
    public sealed class TradingFloors : ZenteVex.Sheets.Includes.Main
    {
        public TradingFloors()
            : base()
        {
            this._i18NDictionary = new ZenteVex.I18N.Dictionary(this.GetType().Name);
            this.AddSheet("GalnerelTradingGrounds", true);
        }

        protected override List<float> ListCellsWidth
        {
            get
            {
                // Six widths, one per column, in the same order as the header keys and the
                // processing fields.
                return new List<float>{70, 86, 32, 6, 20, 8};
            }
        }

        protected override List<float> ListCellsHeight
        {
            get
            {
                return new List<float>{30, 15, 15, 15,15, 40};
            }
        }

        protected override string[] ArraySheetTitlesKeys { 
            get { 
                // These keys are looked up in the translation dictionary for the header row; their
                // order must match fieldsInOrderWhileProcessing so that each header sits above its
                // data.
                return new string[] { "tf_name", 
                    "tf_name_full", 
                    "tf_country_name", 
                    "tf_mic",
                    "tf_acronym",
                    "tf_id"}; 
            }
        }

        /// <summary>
        /// ProcessTradingFloorsTask passes 7 as the second PaginationInitialize argument, one past
        /// this header row.
        /// </summary>
        protected override int SheetTitleRowIndex { get { return 6; } }

        protected override Range HeaderContactBlock { get { return (Range)this.ExcelSheet.get_Range((object)"A1", Missing.Value); } }

        protected override Range HeaderMailBlock { get { return (Range)this.ExcelSheet.get_Range((object)"B1", Missing.Value); } }

        protected override void PrepareInterface()
        {
            base.PrepareInterface();
            this.ExcelRange = (Range)this.ExcelSheet.get_Range((object)"A3", Missing.Value);
            // The title text is requested in Russian whatever the other settings are.
            this.ExcelRange.Value2 = (object)this._i18NDictionary.GetTranslation("title", ELanguage.russian);
            this.ExcelRange.Style = (object)CellStyleHelper.GetHeaderStyle();
        }
        

        public void ProcessTradingFloors(List<Dictionary<string, string>> listOfTradingFloors)
        {
            base.PrepareSheetBeforeLoading();
            this.PrepareInterface();
            base.SetContentHeader();
            // The continuation runs only on fault, so on success PrepareSheetAfterLoading is
            // reached from inside the task itself.
            Task.Run(() => this.ProcessTradingFloorsTask(listOfTradingFloors))
                .ContinueWith(t =>
                {
                    Logger.Instance.Debug("Ошибка в потоке обновления списка торговых площадок: " + t.Exception.ToString(), "", 0, 1);
                    PrepareSheetAfterLoading();
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private void ProcessTradingFloorsTask(List<Dictionary<string, string>> listOfTradingFloors)
        {
            Logger.Instance.Debug("Запущен поток для обновления списка торговых площадок","", 0, 1);
            var fieldsInOrderWhileProcessing = new List<string>{"name", 
                                                                "full_name",
                                                                "country_name",
                                                                "mic",
                                                                "acronym",
                                                                "id"};
            // Maps each field to a column number by its position: index 0 'name' gives column 1,
            // and index 5 'id' gives column 6.
            var columnsOfNeededFields = fieldsInOrderWhileProcessing.Select((string c) => {return base.GetExcelColumnName(fieldsInOrderWhileProcessing.IndexOf(c) + 1); } ).ToList<string>();
            // Only the id column is centred; IndexOf returns 5, so column 6.
            var columnsForCenter = new List<string> { "id"}.Select((string c) => { return base.GetExcelColumnName(fieldsInOrderWhileProcessing.IndexOf(c) + 1); }).ToList<string>();
            base.SetFormattingForColumns(Main.ColumnFormattingType.AutoSize, columnsOfNeededFields);
            base.SetFormattingForColumns(Main.ColumnFormattingType.Center, columnsForCenter);

            // With an empty list, no pagination runs and the sheet is only finalised below.
            if (listOfTradingFloors.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления списка торговых площадок найдены, обрабатываем","", 0, 1);
                base.PaginationInitialize(listOfTradingFloors.Count, 7, 1, fieldsInOrderWhileProcessing.Count + 1, 100);
                base.PaginationCleanWorkspace();
                foreach (var item in listOfTradingFloors)
                {
                    var index = 0;
                    foreach (var field in fieldsInOrderWhileProcessing)
                    {
                        var currentColumnName = GetExcelColumnName(index + 1);
                        // Blanking the value first means an item lacking this key gets an empty
                        // string in that column.
                        PaginationSetValueForColumn(index, "");
                        if (item.ContainsKey(field))
                        {
                            var title = item[field];
                            
                            PaginationSetValueForColumn(index, title);
                        }
                        index++;
                    }
                    PaginationAddStyleForRow(0);
                    // Moves to the next row after all six columns of this item are set.
                    PaginationNextItem(false);
                }
                PaginationApplyStyles();
                PaginationApplyFormatting();
            }
            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление списка торговых площадок", "", 0, 1);
        }
    }  
}
