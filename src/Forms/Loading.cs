/*
 * The small window shown while a sheet is being filled. Sheets.Includes.Main opens it through
 * Ribbon.ShowForm on a thread of its own, modal to Excel, and closes it through Ribbon.CloseForm
 * when the sheet is done. It holds one label; no translation has a "loading" text, so the label
 * stays empty.
 */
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
        }
    }
}
