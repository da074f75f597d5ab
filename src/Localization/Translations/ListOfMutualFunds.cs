/*
 * Russian and English title and column headings for the mutual fund list, kept in one dictionary
 * under keys that both fill methods share, so the fill that runs last decides the language.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class ListOfMutualFunds
    {
        public ListOfMutualFunds()
        {
        }

        private void FillRussian()
        {
            _translation["support"] = "поддержка:";
            _translation["title"] = "Список инвестиционных фондов";
            _translation["field_id"] = "ID";
            _translation["field_fund_name"] = "Фонд";
            _translation["field_manage_comp"] = "Управляющая компания";
            _translation["field_reg_num"] = "Регистрационный номер";
            _translation["field_isin"] = "ISIN";
        }

        private void FillEnglish()
        {
            _translation["support"] = "support:";
            _translation["title"] = "Mutual funds";
            _translation["field_id"] = "ID";
            _translation["field_fund_name"] = "Fund";
            _translation["field_manage_comp"] = "Company";
            _translation["field_reg_num"] = "Registration number";
            _translation["field_isin"] = "ISIN";
        }

        /// <summary>
        /// Starts empty and, being private, is written only by the two fill methods; reading a key
        /// before either has run throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
