/*
 * The small window shown while a sheet is being filled. Sheets.Includes.Main opens it through
 * Ribbon.ShowForm on a thread of its own, modal to Excel, and closes it through Ribbon.CloseForm
 * when the sheet is done. It holds one label; no translation has a "loading" text, so the label
 * stays empty. A quick sheet can be done before this window's thread shows it, so the window closes
 * itself (and leaves the ribbon's forms) when it is shown after the sheet has given Excel back its
 * interaction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно загрузки
    /// </summary>
    public class Loading : Form
    {
        private readonly Label _label;

        public Loading()
        {
            _label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(_label);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(240, 80);
            ControlBox = false;
            ShowInTaskbar = false;

            // The handle belongs to the thread that shows the window from the start, so
            // Ribbon.CloseForm from the sheet's thread always goes through Invoke.
            CreateHandle();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Globals.ThisAddIn.Application.Interactive)
            {
                // Also leaves the ribbon's forms, so the next sheet shows a new window.
                Close();
                ZenteVex.Menu.Ribbon.CloseForm<Loading>();
            }
        }
    }
}
