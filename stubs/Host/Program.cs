// Stand-in for Excel's window. It does Excel's part and no more: makes the Excel stand-in with one
// empty workbook, loads ThisAddIn through stubs/Excel's AddInHost (Initialize, ribbon, COM object,
// Startup), reads the ribbon XML from GetCustomUI, draws its groups, buttons and dynamic menus by
// calling the callbacks the XML names (by reflection, as Office does), hands clicks to onAction with an
// IRibbonControl carrying the id (and tag), draws the ribbon again when the add-in invalidates it, and
// shows the open workbooks' sheets as grids. Callback errors are written to stderr (Office swallows them).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Office.StandIn;

namespace ZenteVex.Host
{
    /// <summary>
    /// Hosts an add-in in a Windows Forms window. Main builds the workbook model, starts the add-in
    /// to get its ribbon object, runs the window until it closes, and only then stops the add-in.
    /// HostWindow parses the ribbon XML once and turns each group's children into buttons or
    /// drop-down menus whose text, image, state and actions come from add-in callbacks looked up by
    /// name. A 300 ms UI timer rebuilds the whole ribbon after any invalidation and, on every tick,
    /// syncs one read-only grid per open worksheet with the model. Clicking a grid cell selects
    /// that cell in the model.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Opener.StandIn.ShellOpen.Install();
            Wpf.StandIn.DispatcherInvoke.Install();
            SendKeysToExcel.Install();
            Application.EnableVisualStyles();
            var host = new AddInHost();
            // The workbook is added before the add-in starts, so its startup code finds a workbook
            // already open.
            host.Application.Workbooks.Add();
            var addIn = new ThisAddIn(host.Factory, host);
            IRibbonExtensibility ribbon = host.Start(addIn);
            Application.Run(new HostWindow(host.Application, ribbon));
            // Runs only after Application.Run returns, which happens once the window has closed.
            host.Stop(addIn);
        }
    }

    internal sealed class HostWindow : Form, IRibbonUI
    {
        private readonly StandInApplication _excel;
        private readonly IRibbonExtensibility _ribbon;
        private readonly XElement _ribbonXml;
        private readonly FlowLayoutPanel _ribbonPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(2) };
        private readonly TabControl _sheets = new TabControl { Dock = DockStyle.Fill };
        private readonly ToolStripStatusLabel _status = new ToolStripStatusLabel();
        private readonly ToolTip _tips = new ToolTip();
        private readonly Dictionary<StandInWorksheet, DataGridView> _grids = new Dictionary<StandInWorksheet, DataGridView>();
        /// <summary>
        /// Starts true so the first tick builds the ribbon. It is volatile because Invalidate may
        /// be called from other threads while Tick reads it on the UI thread.
        /// </summary>
        private volatile bool _invalidated = true;
        /// <summary>
        /// The active sheet whose tab was last selected. The tab is forced only when the active
        /// sheet changes, so the user can still pick other tabs.
        /// </summary>
        private StandInWorksheet _shownActive;

        public HostWindow(StandInApplication excel, IRibbonExtensibility ribbon)
        {
            _excel = excel;
            _ribbon = ribbon;
            Text = "Excel (stand-in)";
            Size = new Size(1400, 800);
            Controls.Add(_sheets);
            Controls.Add(_ribbonPanel);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(_status);
            Controls.Add(statusStrip);

            _ribbonXml = XElement.Parse(ribbon.GetCustomUI("Microsoft.Excel.Workbook"));
            // onLoad receives this window as the IRibbonUI, which is how the add-in can ask for
            // the ribbon to be rebuilt.
            Call(_ribbonXml.Attribute("onLoad")?.Value, this);

            // A Windows Forms timer ticks on the UI thread, so BuildRibbon and RefreshSheets never
            // run concurrently with clicks.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => Tick();
            timer.Start();
        }

        // IRibbonUI: the add-in asks for its controls to be queried again (from any thread).
        void IRibbonUI.Invalidate() => _invalidated = true;

        /// <summary>
        /// The control id is ignored: invalidating any single control rebuilds the whole ribbon.
        /// </summary>
        void IRibbonUI.InvalidateControl(string ControlID) => _invalidated = true;

        private void Tick()
        {
            if (_invalidated)
            {
                // The flag is cleared before building, so an invalidation raised during a callback
                // triggers another rebuild on the next tick.
                _invalidated = false;
                BuildRibbon();
            }
            RefreshSheets();
        }

        private object Call(string method, object argument)
        {
            if (string.IsNullOrEmpty(method)) return null;
            try
            {
                // GetMethod matches by name alone. A missing name makes Invoke fail, and so do
                // overloads. Exceptions thrown by the callback arrive wrapped, which is why the
                // inner exception is reported.
                return _ribbon.GetType().GetMethod(method).Invoke(_ribbon, new[] { argument });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{method}: {(e.InnerException ?? e).GetType().Name}: {(e.InnerException ?? e).Message}");
                return null;
            }
        }

        /// <summary>
        /// Each callback gets a fresh control carrying the element's id and tag. Missing attributes
        /// give null.
        /// </summary>
        private object Get(XElement element, string callback) =>
            Call(element.Attribute(callback)?.Value, new StandInRibbonControl((string)element.Attribute("id"), (string)element.Attribute("tag")));

        /// <summary>
        /// The callback's string result wins, then the label attribute, then an empty string.
        /// </summary>
        private string Label(XElement element, string callback = "getLabel") => Get(element, callback) as string ?? (string)element.Attribute("label") ?? "";

        /// <summary>
        /// With a callback, a non-bool or failed result counts as true. Without one, anything but
        /// the exact text "false" counts as true, so visible="False" shows the control.
        /// </summary>
        private bool Flag(XElement element, string callback, string attribute) =>
            element.Attribute(callback) != null ? Get(element, callback) as bool? ?? true : (string)element.Attribute(attribute) != "false";

        private void BuildRibbon()
        {
            _ribbonPanel.SuspendLayout();
            _ribbonPanel.Controls.Clear();
            // Groups are found at any depth across every tab and laid out side by side in one
            // panel; tabs themselves are not drawn.
            foreach (XElement group in _ribbonXml.Descendants().Where(e => e.Name.LocalName == "group"))
            {
                var box = new GroupBox { Text = Label(group), Visible = Flag(group, "getVisible", "visible") };
                var items = new FlowLayoutPanel { Location = new Point(4, 16), AutoSize = true, WrapContents = false };
                // Every direct child becomes a button through BuildControl, whatever its element
                // name.
                foreach (XElement control in group.Elements())
                    items.Controls.Add(BuildControl(control));
                box.Controls.Add(items);
                Size size = items.GetPreferredSize(Size.Empty);
                // Example: items 200 wide with a 50-pixel caption give a width of max(208, 66) =
                // 208. The extra 22 in height covers the caption above the items, which sit at y =
                // 16.
                box.Size = new Size(Math.Max(size.Width + 8, TextRenderer.MeasureText(box.Text, box.Font).Width + 16), size.Height + 22);
                _ribbonPanel.Controls.Add(box);
            }
            _ribbonPanel.ResumeLayout();
        }

        private Control BuildControl(XElement control)
        {
            // A dynamicMenu gets a ▾ suffix, and its click opens a menu instead of calling
            // onAction.
            bool menu = control.Name.LocalName == "dynamicMenu";
            var button = new Button
            {
                Name = (string)control.Attribute("id"),
                Text = Label(control) + (menu ? " ▾" : ""),
                Image = Get(control, "getImage") as Image,
                TextImageRelation = TextImageRelation.ImageAboveText,
                AutoSize = true,
                Enabled = Flag(control, "getEnabled", "enabled"),
                Visible = Flag(control, "getVisible", "visible"),
            };
            // The screentip and supertip are joined on separate lines, and empty ones are dropped.
            string tip = string.Join("\n", new[] { Get(control, "getScreentip") as string, Get(control, "getSupertip") as string }.Where(t => !string.IsNullOrEmpty(t)));
            if (tip.Length > 0) _tips.SetToolTip(button, tip);
            if (menu)
                button.Click += (s, e) => MenuFrom(XElement.Parse(Get(control, "getContent") as string ?? "<menu/>")).Show(button, 0, button.Height);
            else
            {
                // A window the add-in hides (session expiry) ends its ShowDialog, but Mono leaves
                // the owner disabled, as it re-enables it only when the window is closed.
                button.Click += (s, e) => { Get(control, "onAction"); Enabled = true; };
            }
            return button;
        }

        private ContextMenuStrip MenuFrom(XElement content)
        {
            var strip = new ContextMenuStrip();
            AddItems(strip.Items, content);
            return strip;
        }

        /// <summary>
        /// Recurses into nested menus. Element names other than the three handled here are skipped.
        /// </summary>
        private void AddItems(ToolStripItemCollection items, XElement menu)
        {
            foreach (XElement element in menu.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "menu":
                        var sub = new ToolStripMenuItem(Label(element));
                        AddItems(sub.DropDownItems, element);
                        items.Add(sub);
                        break;
                    case "menuSeparator":
                        items.Add(new ToolStripSeparator());
                        // The title comes from getTitle, falling back to the title attribute, and
                        // shows as a disabled item below the separator.
                        string title = Get(element, "getTitle") as string ?? (string)element.Attribute("title");
                        if (!string.IsNullOrEmpty(title)) items.Add(new ToolStripMenuItem(title) { Enabled = false });
                        break;
                    case "button":
                        items.Add(new ToolStripMenuItem(Label(element), Get(element, "getImage") as Image, (s, e) => Get(element, "onAction")));
                        break;
                }
            }
        }

        private void RefreshSheets()
        {
            var sheets = new List<StandInWorksheet>();
            foreach (StandInWorkbook book in _excel.Workbooks)
                foreach (StandInWorksheet sheet in book.Worksheets)
                    sheets.Add(sheet);

            // The departed sheets are copied with ToList first, because removing from the
            // dictionary while enumerating its keys would throw.
            foreach (StandInWorksheet gone in _grids.Keys.Except(sheets).ToList())
            {
                _sheets.TabPages.Remove((TabPage)_grids[gone].Parent);
                _grids.Remove(gone);
            }
            foreach (StandInWorksheet sheet in sheets)
            {
                if (!_grids.TryGetValue(sheet, out DataGridView grid))
                {
                    grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersWidth = 60 };
                    // Grid indices are 0-based while worksheet cells are 1-based, hence the +1 on
                    // both.
                    grid.CellClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) ((StandInRange)sheet.Cells)[e.RowIndex + 1, e.ColumnIndex + 1].Select(); };
                    var page = new TabPage();
                    page.Controls.Add(grid);
                    _sheets.TabPages.Add(page);
                    _grids.Add(sheet, grid);
                }
                ((TabPage)grid.Parent).Text = sheet.Workbook.Name + " / " + sheet.Name;
                Fill(grid, sheet);
            }

            StandInWorksheet active = _excel.ActiveSheetObject;
            if (active != null && active != _shownActive && _grids.TryGetValue(active, out DataGridView activeGrid))
            {
                _shownActive = active;
                _sheets.SelectedTab = (TabPage)activeGrid.Parent;
            }
            dynamic cell = _excel.ActiveCell;
            // Shows the active sheet, the cell address, its formula and how many dialogs the
            // add-in has opened.
            _status.Text = cell == null ? "" : $"{active?.Name}!{cell.Address}  {cell.Formula}   dialogs shown: {_excel.ShownDialogs.Count}";
        }

        private static void Fill(DataGridView grid, StandInWorksheet sheet)
        {
            var used = (StandInRange)sheet.UsedRange;
            // The grid always starts at A1 and reaches the used range's far corner. Example: a
            // used range at C3 with 2 rows and 4 columns gives rows = 3 + 2 - 1 = 4 and columns =
            // 3 + 4 - 1 = 6.
            int rows = used.Row + used.Rows.Count - 1, columns = used.Column + used.Columns.Count - 1;
            var block = (StandInRange)sheet.get_Range(((StandInRange)sheet.Cells)[1, 1], ((StandInRange)sheet.Cells)[rows, columns]);
            object values = block.Value2, formulas = block.Formula;
            // A multi-cell block gives a 1-based array, in which an empty value falls back to the
            // formula. A single cell gives a scalar, used as is.
            string Text(int r, int c) =>
                Convert.ToString(values is object[,] v ? v[r, c] ?? ((object[,])formulas)[r, c] : values ?? formulas);

            // Rows and columns are rebuilt only when the size changes; otherwise the existing
            // cells are updated in place.
            if (grid.ColumnCount != columns || grid.RowCount != rows)
            {
                grid.Rows.Clear();
                grid.ColumnCount = columns;
                for (int c = 1; c <= columns; c++) grid.Columns[c - 1].HeaderText = ColumnName(c);
                grid.RowCount = rows;
                for (int r = 1; r <= rows; r++) grid.Rows[r - 1].HeaderCell.Value = r.ToString();
            }
            for (int r = 1; r <= rows; r++)
                for (int c = 1; c <= columns; c++)
                {
                    string text = Text(r, c);
                    // Only changed cells are assigned, which keeps the 300 ms refresh from
                    // redrawing unchanged cells.
                    if (!Equals(grid[c - 1, r - 1].Value, text)) grid[c - 1, r - 1].Value = text;
                }
        }

        private static string ColumnName(int column)
        {
            string name = "";
            // Bijective base 26. Example: 28 gives (27 % 26) = 1, so "B", then column 27 / 26 = 1
            // gives "A", for "AB"; 26 gives "Z" and then stops.
            for (; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }
}
