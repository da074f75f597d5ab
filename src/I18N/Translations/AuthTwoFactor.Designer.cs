namespace ZenteVex.I18N.Translations
{
    public sealed class AuthTwoFactor : Dictionary
    {
        private void FillRussian()
        {
			this._translation["form_button"] = "Подтвердить";
			this._translation["form_code"] = "Код:";
			this._translation["form_code_sended"] = "Код выслан на электронный адрес.";
			this._translation["bad_code"] = "Введеный код не корректен.";
			this._translation["empty_hash"] = "Не удалось получить hash-код вашего устройства.";
        }
        
        private void FillEnglish()
        {
			this._translation["form_button"] = "Accept";
			this._translation["form_code"] = "Code:";
			this._translation["form_code_sended"] = "Code is sent to e-mail address.";
			this._translation["bad_code"] = "The entered code is incorrect.";
			this._translation["empty_hash"] = "The device hash-code is not received.";
        }
        
        private System.Collections.Generic.Dictionary<string, string> _translation = new System.Collections.Generic.Dictionary<string, string>();
        
        public AuthTwoFactor() : base("")
        {
        }
    }
}
