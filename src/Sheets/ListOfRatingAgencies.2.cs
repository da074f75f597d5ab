using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Includes;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteVex.Sheets
{
    public sealed class ListOfRatingAgencies : Main
    {
        /// <summary>
        /// Сlass to represent single rating agency
        /// </summary>
        public class RatingAgency
        {
            /// <summary>
            /// Unique id of this agency
            /// </summary>
            public int Id { get; private set; }

            /// <summary>
            /// Name of this agency
            /// </summary>
            public string Name { get; private set; }

            /// <summary>
            /// List of scales of this agency
            /// </summary>
            public List<RatingScale> ListOfScales { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="data">Dictionary with agency data</param>
            public RatingAgency(Dictionary<string, object> data)
            {
                if (data.ContainsKey("rating_agency_id") && data["rating_agency_id"] != null && int.TryParse(data["rating_agency_id"].ToString(), out int _id))
                {
                    Id = _id;
                }
                if (data.ContainsKey("rating_agency_name") && data["rating_agency_name"] != null)
                {
                    Name = data["rating_agency_name"].ToString();
                }
                if (data.ContainsKey("rating_scales") && data["rating_scales"] != null)
                {
                    ListOfScales = RatingScale.Parse(JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(data["rating_scales"].ToString()));
                }
                else
                {
                    ListOfScales = null;
                }
            }

            /// <summary>
            /// Parsing list of anys to list of RatingAgencies
            /// </summary>
            /// <param name="data">List of dicts with agancies</param>
            /// <returns>List of parsed rating agencies</returns>
            public static List<RatingAgency> Parse(List<Dictionary<string, object>> data)
            {
                if (data == null) return null;

                return data.Select(c => new RatingAgency(c)).ToList();
            }
        }

        /// <summary>
        /// Сlass to represent single rating scale
        /// </summary>
        public class RatingScale
        {
            /// <summary>
            /// Unique id of this scale
            /// </summary>
            public int Id { get; private set; }

            /// <summary>
            /// Name of this scale
            /// </summary>
            public string Name { get; private set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="data">Dictionary with scale data</param>
            public RatingScale(Dictionary<string, object> data)
            {
                if (data.ContainsKey("id") && data["id"] != null && int.TryParse(data["id"].ToString(), out int _id))
                {
                    Id = _id;
                }
                if (data.ContainsKey("name") && data["name"] != null)
                {
                    Name = data["name"].ToString();
                }
            }

            /// <summary>
            /// Parsing list of anys to list of RatingScales
            /// </summary>
            /// <param name="data">List of dicts with scales</param>
            /// <returns>List of parsed rating scales</returns>
            public static List<RatingScale> Parse(List<Dictionary<string, object>> data)
            {
                if (data == null) return null;

                return data.Select(c => new RatingScale(c)).ToList();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ListOfRatingAgencies()
        {
            _i18NDictionary = new Dictionary(GetType().Name);

            AddSheet("GalnerelRatingAgencies&Scales", true);
        }

        protected override void PrepareInterface()
        {
            base.PrepareInterface();

            // Adding info row
            ExcelRange = ExcelSheet.Cells[3, 1];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("title");
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
        }

        /// <summary>
        /// Getting list of widths for cells in header of sheet
        /// </summary>
        protected override List<float> ListCellsWidth =>
            new List<float> { 120, 28, 120, 28 };

        /// <summary>
        /// Getting list of heights for cells in header of sheet
        /// </summary>
        protected override List<float> ListCellsHeight =>
            new List<float> { 30, 15, 15, 15, 15, 40 };

        protected override string[] ArraySheetTitlesKeys =>
            new string[] { "field_name_of_agency", "field_id_of_agency", "field_name_of_scale", "field_id_of_scale" };

        protected override int SheetTitleRowIndex =>
            6;

        protected override Range HeaderContactBlock => ExcelSheet.Cells[1, 1];

        protected override Range HeaderMailBlock => ExcelSheet.Cells[1, 2];

        /// <summary>
        /// Processing and updating information about rating agencies and scales
        /// </summary>
        /// <param name="listOfRatingAgencies">List of rating agencies and scales</param>
        public void Process(List<RatingAgency> listOfRatingAgencies)
        {
            PrepareSheetBeforeLoading();

            PrepareInterface();

            SetContentHeader();

            Task.Run(() =>
            {
                ProcessTask(listOfRatingAgencies);
            });
        }

        /// <summary>
        /// Separate process task for updating data
        /// </summary>
        /// <param name="listOfRatingAgencies">List of rating agencies and scales</param>
        private void ProcessTask(List<RatingAgency> listOfRatingAgencies)
        {
            Common.Logger.Instance.Debug("Запущен поток для обновления списка рейтинговых агенств");

            if (listOfRatingAgencies == null || listOfRatingAgencies.Count == 0)
            {
                Common.Logger.Instance.Warning("Список рейтинговых агенств пуст");

                return;
            }

            int rowIndex = GetLastRow() + 1;
            Style firstMergeStyle = CellStyleHelper.GetTypeOneStyle();
            Style secondMergeStyle = CellStyleHelper.GetTypeTwoStyle();
            int mergeCount = 0;
            int conditionMergeCount = 0;
            foreach (RatingAgency rating in listOfRatingAgencies)
            {
                int scalesCount = rating.ListOfScales?.Count ?? 0;
                int rowsCount = Math.Max(scalesCount, 1);
                ExcelRange = ExcelSheet.Range[
                    string.Format("{0}{1}", GetExcelColumnName(1), rowIndex),
                    string.Format("{0}{1}", GetExcelColumnName(1), rowIndex + rowsCount - 1)];

                if (ExcelRange.Cells.Count > 1)
                {
                    ExcelRange.Merge();
                }

                ExcelRange.Style = (mergeCount == 0) ? firstMergeStyle : secondMergeStyle;
                ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                ExcelRange.Value2 = rating.Name;

                ExcelRange = ExcelSheet.Range[
                    string.Format("{0}{1}", GetExcelColumnName(2), rowIndex),
                    string.Format("{0}{1}", GetExcelColumnName(2), rowIndex + rowsCount - 1)];

                if (ExcelRange.Cells.Count > 1)
                {
                    ExcelRange.Merge();
                }

                ExcelRange.Style = (mergeCount == 0) ? firstMergeStyle : secondMergeStyle;
                ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                ExcelRange.Value2 = rating.Id;

                for (int i = 0; i < scalesCount; i++)
                {
                    RatingScale ratingScale = rating.ListOfScales[i];

                    ExcelRange = ExcelSheet.Cells[rowIndex + i, 3];
                    ExcelRange.Style = (conditionMergeCount == 0) ? firstMergeStyle : secondMergeStyle;
                    ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    ExcelRange.Value2 = ratingScale.Name;

                    ExcelRange = ExcelSheet.Cells[rowIndex + i, 4];
                    ExcelRange.Style = (conditionMergeCount == 0) ? firstMergeStyle : secondMergeStyle;
                    ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    ExcelRange.Value2 = ratingScale.Id;

                    conditionMergeCount = (conditionMergeCount == 0) ? 1 : 0;
                }

                mergeCount = (mergeCount == 0) ? 1 : 0;

                rowIndex += rowsCount;
            }

            // Setting correct width for columns
            ExcelSheet.Columns[GetExcelColumnName(1)].AutoFit();
            ExcelSheet.Columns[GetExcelColumnName(3)].AutoFit();

            PrepareSheetAfterLoading();

            Common.Logger.Instance.Debug("Поток закончил обновление списка рейтинговых агенств");
        }
    }
}
