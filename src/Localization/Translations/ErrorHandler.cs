/*
 * Russian and English texts for the add-in's error and fatal error messages, each built from two
 * lines joined by Environment.NewLine, which is a carriage return plus line feed on Windows.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public sealed class ErrorHandler
    {
        public ErrorHandler()
        {
        }

        private void FillRussian()
        {
            _translation["error"] = "Произошла ошибка. Работа надстройки прекращена.";
            // The += reads the entry set on the line above and appends the second sentence;
            // without that line first, the read throws KeyNotFoundException. fatal_error is built
            // the same way.
            _translation["error"] += Environment.NewLine + "Пожалуйста, повторите последнее действие еще раз.";
            _translation["fatal_error"] = "Произошла фатальная ошибка. Работа Excel будет прекращена.";
            _translation["fatal_error"] += Environment.NewLine + "Если ситуация происходит регулярно, " +
                    "пожалуйста отправьте лог через пункт меню «О программе».";
        }

        private void FillEnglish()
        {
            _translation["error"] = "An error has occurred. ZenteVex will be terminated.";
            _translation["error"] += Environment.NewLine + "Please repeat the last action again.";
            _translation["fatal_error"] = "A fatal error has occurred. Excel will be terminated.";
            _translation["fatal_error"] += Environment.NewLine + "If the situation occurs regularly, " +
                    "please send us the log file via  «About» menu item.";
        }

        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
