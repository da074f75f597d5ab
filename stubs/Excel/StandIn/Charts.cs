// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel, and the Microsoft.Office.Core line and
// colour formats): embedded charts of the in-memory worksheets, holding what the add-in sets on them, so
// it runs without Excel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Vsto = Microsoft.Office.Tools.Excel;

namespace Office.StandIn
{
    /// <summary>Worksheet.ChartObjects(): the sheet's embedded charts.</summary>
    public class StandInChartObjects : Excel.ChartObjects, IEnumerable
    {
        private readonly StandInWorksheet _sheet;
        private readonly List<StandInChartObject> _items = new List<StandInChartObject>();
        private int _next;

        internal StandInChartObjects(StandInWorksheet sheet)
        {
            _sheet = sheet;
        }

        public int Count { get { lock (_items) return _items.Count; } }

        /// <summary>Adds an empty chart ("Chart N") at the given place, in points.</summary>
        public Excel.ChartObject Add(double Left, double Top, double Width, double Height) => AddChart(Left, Top, Width, Height, null);

        internal StandInChartObject AddChart(double left, double top, double width, double height, string name)
        {
            lock (_items)
            {
                var item = new StandInChartObject(this, name ?? "Chart " + (++_next), left, top, width, height);
                _items.Add(item);
                return item;
            }
        }

        /// <summary>Deletes every chart on the sheet.</summary>
        public dynamic Delete()
        {
            foreach (StandInChartObject item in Snapshot()) item.Delete();
            return true;
        }

        /// <summary>1-based index or name.</summary>
        public StandInChartObject Item(object Index)
        {
            lock (_items)
            {
                if (Args.TryInt(Index, out int i))
                {
                    if (i < 1 || i > _items.Count) throw ExcelErrors.Com($"No chart object #{i}");
                    return _items[i - 1];
                }
                string name = Convert.ToString(Index, CultureInfo.InvariantCulture);
                return _items.FirstOrDefault(c => c.Name == name) ?? throw ExcelErrors.Com($"No chart object '{name}'");
            }
        }

        internal StandInWorksheet Sheet => _sheet;

        internal void Remove(StandInChartObject item)
        {
            lock (_items) _items.Remove(item);
        }

        private StandInChartObject[] Snapshot()
        {
            lock (_items) return _items.ToArray();
        }

        public IEnumerator GetEnumerator() => Snapshot().GetEnumerator();
    }

    /// <summary>An embedded chart's frame on the sheet.</summary>
    public class StandInChartObject : Excel.ChartObject
    {
        private readonly StandInChartObjects _owner;

        internal StandInChartObject(StandInChartObjects owner, string name, double left, double top, double width, double height)
        {
            _owner = owner;
            Name = name;
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            ChartObjectOf = new StandInChart(this, width, height);
        }

        public Excel.Chart Chart => ChartObjectOf;
        internal StandInChart ChartObjectOf { get; }
        public string Name { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        /// <summary>
        /// Resizing the frame leaves the chart's ChartArea at the size given when it was made,
        /// whereas in Excel the chart area follows the chart object's size.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public bool IsDeleted { get; private set; }
        public StandInWorksheet Worksheet => _owner.Sheet;

        /// <summary>Removes the chart from the sheet (and its VSTO control, if it has one).</summary>
        public dynamic Delete()
        {
            if (IsDeleted) return true;
            IsDeleted = true;
            _owner.Remove(this);
            _owner.Sheet.VstoHost.ControlsObject.Forget(ChartObjectOf);
            return true;
        }
    }

    /// <summary>
    /// A chart: both the Excel chart (ChartObject.Chart) and the VSTO chart host control
    /// (ControlCollection.AddChart) are this object.
    /// </summary>
    public class StandInChart : Excel.Chart, Vsto.Chart
    {
        private readonly Dictionary<int, StandInAxis> _axes = new Dictionary<int, StandInAxis>();

        internal StandInChart(StandInChartObject parent, double width, double height)
        {
            Parent = parent;
            ChartArea = new StandInChartArea { Width = width, Height = height };
            SeriesItems = new StandInSeriesCollection(this);
        }

        public StandInChartObject Parent { get; }
        public string Name => Parent.Name;

        public bool HasTitle { get; set; }
        public bool HasLegend { get; set; } = true;
        public Excel.ChartTitle ChartTitle { get; } = new StandInChartTitle();
        public Excel.ChartArea ChartArea { get; }
        public Excel.Legend Legend { get; } = new StandInLegend();

        /// <summary>Default: xlColumnClustered (51).</summary>
        public Excel.XlChartType ChartType { get; set; } = (Excel.XlChartType)51;

        /// <summary>Axes(type, group): the axis, made on first use. Axes() gives all axes made so far.</summary>
        public dynamic Axes(object Type = null, Excel.XlAxisGroup AxisGroup = Excel.XlAxisGroup.xlPrimary)
        {
            lock (_axes)
            {
                if (Args.IsMissing(Type)) return _axes.OrderBy(kv => kv.Key).Select(kv => (object)kv.Value).ToArray();
                int type = Convert.ToInt32(Type, CultureInfo.InvariantCulture);
                int key = type * 10 + (int)AxisGroup;
                if (!_axes.TryGetValue(key, out StandInAxis axis)) _axes[key] = axis = new StandInAxis();
                return axis;
            }
        }

        /// <summary>SeriesCollection() gives the collection; SeriesCollection(i) the i-th series (1-based) or by name.</summary>
        public dynamic SeriesCollection(object Index = null)
        {
            if (Args.IsMissing(Index)) return SeriesItems;
            return SeriesItems.Item(Index);
        }

        public StandInSeriesCollection SeriesItems { get; }

        /// <summary>Deletes the chart from its sheet.</summary>
        public void Delete() => Parent.Delete();

        public bool IsDeleted => Parent.IsDeleted;

        /// <summary>The series last selected (Series.Select()).</summary>
        public StandInSeries SelectedSeries { get; internal set; }
    }

    public class StandInSeriesCollection : Excel.SeriesCollection
    {
        private readonly StandInChart _chart;
        private readonly List<StandInSeries> _items = new List<StandInSeries>();

        internal StandInSeriesCollection(StandInChart chart)
        {
            _chart = chart;
        }

        public int Count { get { lock (_items) return _items.Count; } }

        public Excel.Series NewSeries()
        {
            lock (_items)
            {
                var s = new StandInSeries(_chart, _items.Count + 1);
                _items.Add(s);
                return s;
            }
        }

        /// <summary>1-based index or name.</summary>
        public StandInSeries Item(object Index)
        {
            lock (_items)
            {
                if (Args.TryInt(Index, out int i))
                {
                    if (i < 1 || i > _items.Count) throw ExcelErrors.Com($"No series #{i}");
                    return _items[i - 1];
                }
                string name = Convert.ToString(Index, CultureInfo.InvariantCulture);
                return _items.FirstOrDefault(s => s.Name == name) ?? throw ExcelErrors.Com($"No series '{name}'");
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (_items) return _items.ToArray().GetEnumerator();
        }
    }

    public class StandInSeries : Excel.Series
    {
        private readonly StandInChart _chart;
        private readonly Dictionary<int, StandInPoint> _points = new Dictionary<int, StandInPoint>();
        private string _name;
        private string _formula;

        internal StandInSeries(StandInChart chart, int index)
        {
            _chart = chart;
            Index = index;
        }

        public int Index { get; }
        public StandInChart Chart => _chart;

        /// <summary>"SeriesN" until set.</summary>
        public string Name
        {
            get => _name ?? "Series" + Index;
            set => _name = value;
        }

        /// <summary>What was assigned: a Range, an array or a "=Sheet!A1:A5" text.</summary>
        public dynamic Values { get; set; }

        public dynamic XValues { get; set; }

        /// <summary>"=SERIES(name,xvalues,values,order)" built from Name/XValues/Values until set; then what was set.</summary>
        public string Formula
        {
            get => _formula ?? "=SERIES(" + (_name == null ? "" : "\"" + _name + "\"") + "," + Reference(XValues) + "," + Reference(Values) + "," + Index + ")";
            // Setting Formula only stores the text and leaves Name, XValues and Values as they
            // were; in Excel it also rebinds the series to the name, categories and values the
            // formula names.
            set => _formula = value;
        }

        private static string Reference(object v)
        {
            switch (v)
            {
                case null: return "";
                case StandInRange r: return "'" + r.Worksheet.Name + "'!" + r.Address;
                case string s: return s.StartsWith("=", StringComparison.Ordinal) ? s.Substring(1) : s;
                case Array a: return "{" + string.Join(",", a.Cast<object>().Select(o => Convert.ToString(o, CultureInfo.InvariantCulture))) + "}";
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Default: xlMarkerStyleAutomatic (-4105).</summary>
        public Excel.XlMarkerStyle MarkerStyle { get; set; } = (Excel.XlMarkerStyle)(-4105);

        public int MarkerBackgroundColor { get; set; }
        public int MarkerForegroundColor { get; set; }
        public int MarkerSize { get; set; } = 5;
        public bool HasLeaderLines { get; set; }
        public Excel.LeaderLines LeaderLines { get; } = new StandInLeaderLines();
        public Excel.ChartFormat Format { get; } = new StandInChartFormat();

        /// <summary>Points(i): the i-th point (1-based), made on first use.</summary>
        public dynamic Points(object Index = null)
        {
            lock (_points)
            {
                if (Args.IsMissing(Index)) return _points.OrderBy(kv => kv.Key).Select(kv => (object)kv.Value).ToArray();
                int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                if (i < 1) throw ExcelErrors.Com($"No point #{i}");
                // Any index from 1 up makes a point, with no check against the number of values,
                // unlike Excel, which fails for an index past the series' last point.
                if (!_points.TryGetValue(i, out StandInPoint p)) _points[i] = p = new StandInPoint(i);
                return p;
            }
        }

        public int SelectCount { get; private set; }

        public dynamic Select()
        {
            SelectCount++;
            _chart.SelectedSeries = this;
            return true;
        }
    }

    /// <summary>A data point. Left/Top are synthetic (the stand-in does not lay out charts): 20 + 10·i and 20 + 5·i.</summary>
    public class StandInPoint : Excel.Point
    {
        internal StandInPoint(int index)
        {
            Index = index;
            Left = 20 + 10.0 * index;
            Top = 20 + 5.0 * index;
        }

        public int Index { get; }
        public bool HasDataLabel { get; set; }
        public Excel.DataLabel DataLabel { get; } = new StandInDataLabel();
        public double Left { get; }
        public double Top { get; }
    }

    public class StandInDataLabel : Excel.DataLabel
    {
        public string Text { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
    }

    public class StandInLeaderLines : Excel.LeaderLines
    {
        public Excel.Border Border { get; } = new StandInBorder();
    }

    public class StandInChartFormat : Excel.ChartFormat
    {
        public Core.LineFormat Line { get; } = new StandInLineFormat();
    }

    public class StandInLineFormat : Core.LineFormat
    {
        public Core.ColorFormat ForeColor { get; } = new StandInColorFormat();
        public float Weight { get; set; } = 0.75f;
    }

    public class StandInColorFormat : Core.ColorFormat
    {
        public int RGB { get; set; }
    }

    public class StandInChartTitle : Excel.ChartTitle
    {
        public string Text { get; set; }
        public Excel.Font Font { get; } = new StandInFont();
    }

    public class StandInChartArea : Excel.ChartArea
    {
        public Excel.Border Border { get; } = new StandInBorder();
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class StandInLegend : Excel.Legend
    {
        public Excel.Font Font { get; } = new StandInFont();

        /// <summary>Default: xlLegendPositionRight (-4152).</summary>
        public Excel.XlLegendPosition Position { get; set; } = (Excel.XlLegendPosition)(-4152);
    }

    public class StandInAxis : Excel.Axis
    {
        public bool HasTitle { get; set; }
        public Excel.AxisTitle AxisTitle { get; } = new StandInAxisTitle();
        public bool HasMajorGridlines { get; set; }
        public Excel.TickLabels TickLabels { get; } = new StandInTickLabels();
        public Excel.Border Border { get; } = new StandInBorder();
        /// <summary>
        /// Both scales start at 0 and never follow the plotted data; Excel works them out from the
        /// values until they are set.
        /// </summary>
        public double MinimumScale { get; set; }
        public double MaximumScale { get; set; }
    }

    public class StandInAxisTitle : Excel.AxisTitle
    {
        public string Text { get; set; }
        public Excel.Font Font { get; } = new StandInFont();
    }

    public class StandInTickLabels : Excel.TickLabels
    {
        public Excel.Font Font { get; } = new StandInFont();
    }
}
