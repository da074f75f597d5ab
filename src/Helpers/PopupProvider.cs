/*
 * Shows a MessagePopup in a standard message box and returns the user's choice. A null popup shows
 * nothing and returns OK.
 */
using System.Windows.Forms;

namespace ZenteVex.Helpers
{
    internal static class PopupProvider
    {
        internal static DialogResult Show(MessagePopup messagePopup)
        {
            return ShowPopup(messagePopup);
        }

        private static DialogResult ShowPopup(MessagePopup message)
        {
            if (message == null)
            {
                return DialogResult.OK;
            }

            // If neither buttons nor icon is set, the caption is passed only when it is non-empty.
            // If either is set, the missing one falls back to its enum default: OK buttons or no
            // icon.
            return message.Buttons == null && message.Icon == null
                ? !string.IsNullOrEmpty(message.Caption)
                    ? MessageBox.Show(message.Text, message.Caption)
                    : MessageBox.Show(message.Text)
                : MessageBox.Show(message.Text, message.Caption, message.Buttons ?? default, message.Icon ?? default);
        }
    }
}
