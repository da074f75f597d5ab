/*
 * Investment fund requests. Quotes sends a fund ID and a period, InvestmentFundsList sends
 * nothing, and both return what the inherited MakeRequest gives back.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для инвестиционных фондов.
    /// </summary>
    public class MutualFunds : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "mutual_funds";
            }
        }

        /// <summary>
        /// Метод выдаёт котировки инвестиционного фонда по выбранному фонду в соответствии с заданным периодом.
        /// </summary>
        /// <param name="fundId">ID фонда.</param>
        /// <param name="from">Дата начала.</param>
        /// <param name="to">Дата окончания.</param>
        /// <returns></returns>
        public object Quotes(string fundId, string from, string to)
        {
            // The value built here is a Response, but Quotes declares object as its return type,
            // so callers must cast it back to use its members. The fund ID and both dates are
            // trimmed.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "fundId", fundId?.Trim() },
                { "from", from?.Trim() },
                { "to", to?.Trim() }
            };

            Response response = MakeRequest("quotes", arg);
            return response;
        }

        /// <summary>
        /// Метод выводит список всех инвестиционных фондов. 
        /// </summary>
        /// <returns>Ответ от сервера.</returns>
        public Response InvestmentFundsList()
        {
            // The full fund list needs no parameters.
            Response response = MakeRequest("investment_funds_list");
            return response;
        }
    }
}
