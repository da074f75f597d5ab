namespace ZenteVex.I18N.Translations
{
    using System;
    
    public sealed class ErrorHandler : Dictionary
    {
        private void FillRussian()
        {
            this._translation["error"] = "Произошла ошибка. Работа надстройки прекращена." + Environment.NewLine + "Пожалуйста, повторите последнее действие еще раз.";
            this._translation["fatal_error"] = "Произошла фатальная ошибка. Работа Excel будет прекращена." + Environment.NewLine + "Если ситуация происходит регулярно, пожалуйста отправьте лог через пункт меню «О программе».";
        }
        
        private void FillEnglish()
        {
            this._translation["error"] = "An error has occurred. ZenteVex will be terminated." + Environment.NewLine + "Please repeat the last action again.";
            this._translation["fatal_error"] = "A fatal error has occurred. Excel will be terminated." + Environment.NewLine + "If the situation occurs regularly, please send us the log file via  «About» menu item.";
        }
        
        private System.Collections.Generic.Dictionary<string, string> _translation = new System.Collections.Generic.Dictionary<string, string>();
        
        public ErrorHandler() : base("")
        {
        }
    }
}
