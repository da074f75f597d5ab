/*
 * Financial-statement requests for one issuer over a period. The five statement methods differ
 * only in the server method name. Each builds its parameters through the private GetUrlSections,
 * so all of them send the same three keys, and each returns the inherited MakeRequest's result
 * unchanged. Nomenclature stands apart: it takes a single nomenclature type instead of an issuer
 * and period.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using System;
using System.Collections.Generic;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для получения финансовой отчетности.
    /// </summary>
    public sealed class FinReports : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "fin_reports";
            }
        }

        /// <summary>
        /// Метод выдаёт номенклатуру показателей отчётности.
        /// </summary>
        /// <param name="nomenclaturesId">Тип номенклатуры.</param>
        /// <returns></returns>
        public Response Nomenclature(string nomenclaturesId)
        {
            // The type is a string and is trimmed before sending, so " 3 " goes out as "3". No
            // check is made that it is numeric.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "nomenclaturesId", nomenclaturesId?.Trim() }
            };

            Response response = MakeRequest("nomenclature", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт финансовую отчётность эмитента в реальном секторе экономики по международным стандартам.
        /// </summary>
        /// <param name="emitentId">ID эмитента.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns></returns>
        public Response MsfoRealSector(int emitentId, string dateStart, string dateEnd)
        {
            // Differs from MsfoFinSector only in the server method name; the code never checks
            // which sector the issuer belongs to.
            return MakeRequest("msfo_real_sector", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        /// <summary>
        /// Метод выдаёт финансовую отчётность эмитента в финансовом секторе по международным стандартам.
        /// </summary>
        /// <param name="emitentId">ID эмитента.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns></returns>
        public Response MsfoFinSector(int emitentId, string dateStart, string dateEnd)
        {
            return MakeRequest("msfo_fin_sector", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        /// <summary>
        /// Метод выдаёт информацию по бухгалтерскому балансу.
        /// </summary>
        /// <param name="emitentId">ID эмитента.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns></returns>
        public Response RsbuBalance(int emitentId, string dateStart, string dateEnd)
        {
            // RsbuBalance and RsbuProfitAndLoss reuse the same three parameters as the Msfo
            // methods.
            return MakeRequest("rsbu_balance", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        /// <summary>
        /// Метод выдаёт информацию по отчету о финансовых результатах.
        /// </summary>
        /// <param name="emitentId">ID эмитента.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns></returns>
        public Response RsbuProfitAndLoss(int emitentId, string dateStart, string dateEnd)
        {
            return MakeRequest("rsbu_profit_and_loss", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        /// <summary>
        /// Метод выдаёт данные по отчету о движении денежных средств.
        /// </summary>
        /// <param name="emitentId">ID эмитента.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns></returns>
        public Response CashFlow(int emitentId, string dateStart, string dateEnd)
        {
            // The server method name here carries a "report_" prefix that the public name lacks.
            return MakeRequest("report_cash_flow", GetUrlSections(emitentId, dateStart, dateEnd));
        }


        /// <summary>
        /// Формирует характерные для методов fin_reports параметры запроса на финансовую отчетность.
        /// </summary>
        /// <param name="emitentId">ID эмитента.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns></returns>
        private Dictionary<string, string> GetUrlSections(int emitentId, string dateStart, string dateEnd)
        {
            // A new dictionary is built on every call, so no two requests share one. Emitent 42
            // becomes "42", and each date string is trimmed, or stays null when null is passed.
            return new Dictionary<string, string>
            {
                { "emitentId", emitentId.ToString() },
                { "dateStart", dateStart?.Trim() },
                { "dateEnd", dateEnd?.Trim() }
            };
        }
    }
}
