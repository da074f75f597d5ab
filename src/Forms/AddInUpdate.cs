/*
 * The update window that About opens once the user agrees to update: while it is shown it
 * downloads the installer archive of the current language into the temp folder, unpacks it next to
 * it, starts the installer (setup.*) and closes. Each failure gives its AddInUpdate message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно загрузки обновления
    /// </summary>
    public class AddInUpdate : Form
    {
        private readonly Label _label = new Label { AutoSize = true, Padding = new Padding(12) };

        /// <summary>
        /// Адрес архива с установщиком
        /// </summary>
        internal string Url;

        public AddInUpdate()
        {
            Controls.Add(_label);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Text = LocalizationProvider.Translate(nameof(AddInUpdate), "form_title");
            _label.Text = LocalizationProvider.Translate(nameof(AddInUpdate), "form_download_updates");
            Update();
            Install();
            Close();
        }

        private static void ShowMessage(string key, string captionKey = "error_title")
        {
            PopupProvider.Show(MessagePopup.Load(nameof(AddInUpdate), key, captionKey));
        }

        /// <summary>
        /// Загрузка, распаковка и запуск установщика
        /// </summary>
        internal void Install()
        {
            string archive = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(Url).LocalPath));
            string folder = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(archive));
            try
            {
                File.Delete(archive);
                new REST.Includes.Helper().DownloadToFile(Url, archive);
            }
            catch (Exception exc)
            {
                Logger.Instance.Error($"Ошибка при загрузке обновления {Url}:{Environment.NewLine}{exc}", nameof(AddInUpdate));
                ShowMessage("error_update_text");
                return;
            }

            try
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                ZipFile.ExtractToDirectory(archive, folder);
            }
            catch (Exception exc)
            {
                Logger.Instance.Error($"Ошибка при распаковке обновления {archive}:{Environment.NewLine}{exc}", nameof(AddInUpdate));
                ShowMessage("error_zip_text");
                return;
            }

            string installer = Directory.GetFiles(folder, "setup.*", SearchOption.AllDirectories).FirstOrDefault();
            if (installer == null)
            {
                ShowMessage("error_no_installator_text");
                return;
            }
            Process.Start(installer);
            ShowMessage("after_update_text", "need_update_title");
        }
    }
}
