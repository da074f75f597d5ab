/*
 * Builds message box content. Load turns dictionary keys into the text and caption, in the
 * interface language, and Notification fixes the dictionary name to Notifications. The result
 * is a plain object that is later handed to PopupProvider.Show.
 */
using System.Windows.Forms;

using ZenteVex.Localization;

namespace ZenteVex.Helpers
{
    internal class MessagePopup
    {
        internal string Text { get; private set; }

        /// <summary>
        /// Passing caption as null explicitly stores null, overriding this empty initializer.
        /// </summary>
        internal string Caption { get; private set; } = "";

        internal MessageBoxButtons? Buttons { get; set; }

        internal MessageBoxIcon? Icon { get; set; }

        internal MessagePopup(string text, string caption = "", MessageBoxButtons? buttons = null, MessageBoxIcon? icon = null)
        {
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
        }

        internal static MessagePopup Notification(string key, string captionKey = null, MessageBoxButtons? buttons = null, MessageBoxIcon? icon = null)
        {
            return Load("Notifications", key, captionKey, buttons, icon);
        }

        internal static MessagePopup Load(string dictionaryName, string key, string captionKey = null, MessageBoxButtons? buttons = null, MessageBoxIcon? icon = null)
        {
            var text  = default(string);
            var caption = "";

            // A null or empty key leaves text null without any lookup, and a null or empty
            // captionKey keeps the caption empty.
            if (!string.IsNullOrEmpty(key))
            {
                text = LocalizationProvider.Translate(dictionaryName, key, ELanguage.None);
            }

            if (!string.IsNullOrEmpty(captionKey))
            {
                caption = LocalizationProvider.Translate(dictionaryName, captionKey, ELanguage.None);
            }

            return new MessagePopup(text, caption, buttons, icon);
        }

    }
}
