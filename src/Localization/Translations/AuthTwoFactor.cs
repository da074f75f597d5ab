/*
 * Labels and messages for the code confirmation step of signing in, in Russian and English, under six keys
 * that both fill methods share; form_title has the same text as in Auth but lives in a separate
 * dictionary.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public sealed class AuthTwoFactor
    {
        public AuthTwoFactor()
        {
        }

        private void FillRussian()
        {
            _translation["form_title"] = "Авторизация";
            _translation["form_button"] = "Подтвердить";
            _translation["form_code"] = "Код:";
            _translation["form_code_sended"] = "Код выслан на электронный адрес.";
            _translation["bad_code"] = "Введеный код не корректен.";
            _translation["empty_hash"] = "Не удалось получить hash-код вашего устройства.";
        }

        private void FillEnglish()
        {
            _translation["form_title"] = "Authorization";
            _translation["form_button"] = "Accept";
            _translation["form_code"] = "Code:";
            _translation["form_code_sended"] = "Code is sent to e-mail address.";
            _translation["bad_code"] = "The entered code is incorrect.";
            _translation["empty_hash"] = "The device hash-code is not received.";
        }

        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
