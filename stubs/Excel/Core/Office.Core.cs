// Stand-in for Office's shared library (office.dll, namespace Microsoft.Office.Core): the ribbon
// interfaces and the few drawing types the add-in uses, with their real shapes, so the add-in compiles
// and runs without Office. Recording implementations for a host are in StandIn/Ribbon.cs.
namespace Microsoft.Office.Core
{
    /// <summary>Implemented by the add-in's ribbon; Office asks it for the ribbon XML.</summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    /// <summary>The control a ribbon callback is about.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
        dynamic Context { get; }
        string Tag { get; }
    }

    /// <summary>Handed to the ribbon's onLoad callback; lets the add-in ask Office to query callbacks again.</summary>
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    public enum MsoTriState
    {
        msoFalse = 0,
        msoCTrue = 1,
    }

    public interface ColorFormat
    {
        int RGB { get; set; }
    }

    public interface LineFormat
    {
        ColorFormat ForeColor { get; }
        float Weight { get; set; }
    }
}
