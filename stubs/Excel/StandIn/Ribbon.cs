// Stand-in for Office's ribbon (office.dll, Microsoft.Office.Core): a recording IRibbonUI and a plain
// IRibbonControl a host or test hands to the add-in's ribbon callbacks, so the add-in runs without Office.
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Office.StandIn
{
    /// <summary>The IRibbonUI given to Ribbon_Load; records what the add-in invalidates.</summary>
    public class StandInRibbonUI : IRibbonUI
    {
        private readonly List<string> _invalidated = new List<string>();

        /// <summary>Control ids passed to InvalidateControl, in order.</summary>
        public IReadOnlyList<string> InvalidatedControls
        {
            get { lock (_invalidated) return _invalidated.ToArray(); }
        }

        public int InvalidateCount { get; private set; }

        public void Invalidate()
        {
            lock (_invalidated) InvalidateCount++;
        }

        public void InvalidateControl(string ControlID)
        {
            lock (_invalidated) _invalidated.Add(ControlID);
        }
    }

    /// <summary>The control a ribbon callback receives.</summary>
    public class StandInRibbonControl : IRibbonControl
    {
        public StandInRibbonControl(string id, string tag = null, object context = null)
        {
            Id = id;
            Tag = tag;
            Context = context;
        }

        public string Id { get; }
        public dynamic Context { get; }
        public string Tag { get; }
    }
}
