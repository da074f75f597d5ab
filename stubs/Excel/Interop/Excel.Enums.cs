// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): the enums the add-in uses, with the
// members it uses and their real numeric values, so the add-in compiles and runs without Excel.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlAxisGroup
    {
        xlPrimary = 1,
    }

    public enum XlAxisType
    {
        xlCategory = 1,
        xlValue = 2,
    }

    public enum XlBorderWeight
    {
        xlThin = 2,
        xlMedium = -4138,
    }

    public enum XlBordersIndex
    {
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
    }

    public enum XlBuiltInDialog
    {
        xlDialogFunctionWizard = 450,
    }

    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
    }

    public enum XlChartType
    {
        xlXYScatter = -4169,
        xlXYScatterSmoothNoMarkers = 73,
        xlXYScatterLines = 74,
    }

    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152,
    }

    public enum XlVAlign
    {
        xlVAlignCenter = -4108,
    }

    public enum XlLegendPosition
    {
        xlLegendPositionBottom = -4107,
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlLineStyleNone = -4142,
    }

    public enum XlMarkerStyle
    {
        xlMarkerStyleSquare = 1,
        xlMarkerStyleTriangle = 3,
        xlMarkerStyleCircle = 8,
    }
}
