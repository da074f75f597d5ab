// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): the interfaces of the Excel PIA
// that the add-in calls, with their real names and shapes, so the add-in compiles and runs without
// Excel. The in-memory objects behind them are in StandIn/ (namespace Office.StandIn).
//
// Shapes follow the PIA as C# sees it with embedded interop types: every member that is
// object/VARIANT in the PIA is declared `dynamic` here, so the same call sites compile (for example
// `ExcelSheet.Columns[3].AutoFit()` or `Axis a = chart.Axes(...)`). Optional COM arguments are
// `object X = null`; the objects behind them treat null and Type.Missing alike.
// Only the members that src/ calls are declared.
using System.Collections;
using Office.StandIn;

namespace Microsoft.Office.Interop.Excel
{
    // ---------------------------------------------------------------- application

    public interface _Application
    {
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        Range ActiveCell { get; }
        Window ActiveWindow { get; }
        Sheets Sheets { get; }
        Sheets Worksheets { get; }
        Dialogs Dialogs { get; }
        WorksheetFunction WorksheetFunction { get; }

        XlCalculation Calculation { get; set; }
        bool DisplayScrollBars { get; set; }
        bool DisplayStatusBar { get; set; }
        bool EnableEvents { get; set; }
        bool Interactive { get; set; }
        bool ScreenUpdating { get; set; }
        int Hwnd { get; }

        void CalculateFullRebuild();
    }

    /// <summary>Excel.Application (the PIA's coclass interface; its members come from _Application).</summary>
    public interface Application : _Application
    {
    }

    public interface Workbooks : IEnumerable
    {
        int Count { get; }
        Workbook Add(object Template = null);
    }

    public interface _Workbook
    {
        Styles Styles { get; }
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Sheets : IEnumerable
    {
        dynamic Add(object Before = null, object After = null, object Count = null, object Type = null);
    }

    // ---------------------------------------------------------------- worksheet

    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range Columns { get; }
        Range Rows { get; }
        Range UsedRange { get; }

        /// <summary>
        /// The COM indexed property Range[Cell1, Cell2] (C# name get_Range). C# cannot declare a
        /// parameterized property, so it is a property returning an indexer object:
        /// <c>sheet.Range["A1"]</c>, <c>sheet.Range["A1", "C3"]</c>, <c>sheet.Range[cell1, cell2]</c>.
        /// </summary>
        RangeIndexer Range { get; }

        /// <summary>The method form of the Range indexed property.</summary>
        Range get_Range(object Cell1, object Cell2 = null);

        AutoFilter AutoFilter { get; }
        PageSetup PageSetup { get; }
        Shapes Shapes { get; }

        dynamic ChartObjects(object Index = null);
        void Activate();
    }

    public interface Worksheet : _Worksheet
    {
    }

    public interface PageSetup
    {
        Application Application { get; }
    }

    public interface Window
    {
        bool DisplayGridlines { get; set; }
    }

    public interface AutoFilter
    {
        void ShowAllData();
    }

    // ---------------------------------------------------------------- range

    public interface Range
    {
        /// <summary>Default member (Item): Cells[row, col], Columns[3], Columns["C"], Rows[i], Cells["A1"].</summary>
        dynamic this[object RowIndex, object ColumnIndex = null] { get; set; }

        Range Cells { get; }
        Range Columns { get; }
        Range Rows { get; }
        Range EntireColumn { get; }

        int Count { get; }
        int Row { get; }
        int Column { get; }

        dynamic Value2 { get; set; }
        dynamic Value { get; set; }
        void set_Value(object RangeValueDataType, object value);
        dynamic Formula { get; set; }

        dynamic ColumnWidth { get; set; }
        dynamic RowHeight { get; set; }
        dynamic UseStandardHeight { get; set; }
        dynamic Left { get; }
        dynamic Top { get; }
        dynamic Width { get; }
        dynamic Height { get; }

        dynamic Style { get; set; }
        dynamic NumberFormat { get; set; }
        dynamic HorizontalAlignment { get; set; }
        dynamic VerticalAlignment { get; set; }
        dynamic WrapText { get; set; }
        Font Font { get; }
        Interior Interior { get; }
        Borders Borders { get; }

        Comment Comment { get; }
        Comment AddComment(object Text = null);
        Hyperlinks Hyperlinks { get; }

        void Merge(object Across = null);
        void UnMerge();
        dynamic Clear();
        dynamic ClearContents();
        dynamic AutoFit();
        dynamic Select();
        dynamic Group(object Start = null, object End = null, object By = null, object Periods = null);
    }

    public interface Font
    {
        dynamic Bold { get; set; }
        dynamic Color { get; set; }
        dynamic Name { get; set; }
        dynamic Size { get; set; }
        dynamic Underline { get; set; }
    }

    public interface Interior
    {
        dynamic Color { get; set; }
    }

    public interface Borders
    {
        Border this[XlBordersIndex Index] { get; }
    }

    public interface Border
    {
        dynamic Color { get; set; }
        dynamic LineStyle { get; set; }
        dynamic Weight { get; set; }
    }

    public interface Style
    {
        string Name { get; }
        Font Font { get; }
        Interior Interior { get; }
        dynamic HorizontalAlignment { get; set; }
        dynamic VerticalAlignment { get; set; }
    }

    public interface Styles : IEnumerable
    {
        Style this[object Index] { get; }
        Style Add(string Name, object BasedOn = null);
    }

    public interface Comment
    {
        Shape Shape { get; }
        string Text(object Text = null, object Start = null, object Overwrite = null);
    }

    public interface Shape
    {
        TextFrame TextFrame { get; }
        float Width { get; set; }
        float Height { get; set; }
    }

    public interface Shapes
    {
        /// <summary>
        /// Width and Height may be left out here and then default to -1, while the Excel PIA's
        /// Shapes.AddPicture declares both as required arguments that a caller must pass.
        /// </summary>
        Shape AddPicture(string Filename, Microsoft.Office.Core.MsoTriState LinkToFile, Microsoft.Office.Core.MsoTriState SaveWithDocument,
            float Left, float Top, float Width = -1, float Height = -1);
    }

    public interface TextFrame
    {
        bool AutoSize { get; set; }
        Characters Characters(object Start = null, object Length = null);
    }

    public interface Characters
    {
        Font Font { get; }
    }

    public interface Hyperlinks
    {
        dynamic Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null);
    }

    public interface WorksheetFunction
    {
        double Percentile(object Arg1, object Arg2);
    }

    public interface Dialogs
    {
        Dialog this[XlBuiltInDialog Index] { get; }
    }

    public interface Dialog
    {
        bool Show(object Arg1 = null);
    }

    // ---------------------------------------------------------------- charts

    public interface _Chart
    {
        bool HasTitle { get; set; }
        bool HasLegend { get; set; }
        ChartTitle ChartTitle { get; }
        ChartArea ChartArea { get; }
        Legend Legend { get; }
        XlChartType ChartType { get; set; }
        dynamic Axes(object Type = null, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary);
        dynamic SeriesCollection(object Index = null);
        void Delete();
    }

    public interface Chart : _Chart
    {
    }

    public interface ChartObjects
    {
        int Count { get; }
        ChartObject Add(double Left, double Top, double Width, double Height);
        dynamic Delete();
    }

    public interface ChartObject
    {
        Chart Chart { get; }
        string Name { get; set; }
    }

    public interface SeriesCollection : IEnumerable
    {
        Series NewSeries();
    }

    public interface Series
    {
        string Name { get; set; }
        dynamic Values { get; set; }
        dynamic XValues { get; set; }
        string Formula { get; set; }
        XlMarkerStyle MarkerStyle { get; set; }
        int MarkerBackgroundColor { get; set; }
        int MarkerForegroundColor { get; set; }
        int MarkerSize { get; set; }
        bool HasLeaderLines { get; set; }
        LeaderLines LeaderLines { get; }
        ChartFormat Format { get; }
        dynamic Points(object Index = null);
        dynamic Select();
    }

    public interface ChartFormat
    {
        Microsoft.Office.Core.LineFormat Line { get; }
    }

    public interface LeaderLines
    {
        Border Border { get; }
    }

    public interface Point
    {
        bool HasDataLabel { get; set; }
        DataLabel DataLabel { get; }
        double Left { get; }
        double Top { get; }
    }

    public interface DataLabel
    {
        string Text { get; set; }
        double Left { get; set; }
        double Top { get; set; }
    }

    public interface ChartTitle
    {
        string Text { get; set; }
        Font Font { get; }
    }

    public interface ChartArea
    {
        Border Border { get; }
        double Width { get; set; }
        double Height { get; set; }
    }

    public interface Legend
    {
        Font Font { get; }
        XlLegendPosition Position { get; set; }
    }

    public interface Axis
    {
        bool HasTitle { get; set; }
        AxisTitle AxisTitle { get; }
        bool HasMajorGridlines { get; set; }
        TickLabels TickLabels { get; }
        Border Border { get; }
        double MinimumScale { get; set; }
        double MaximumScale { get; set; }
    }

    public interface AxisTitle
    {
        string Text { get; set; }
        Font Font { get; }
    }

    public interface TickLabels
    {
        Font Font { get; }
    }
}
