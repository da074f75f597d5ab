/*
 * Trading venue lists. Both methods send no parameters and return the Response from the inherited
 * MakeRequest unchanged.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для торговых площадок.
    /// </summary>
    public sealed class TradingGrounds : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "trading_grounds";
            }
        }
        
        /// <summary>
        /// Метод выдаёт торговые площадки, отсортированные по названию, с признаком наличия котировок.
        /// </summary>
        /// <returns></returns>
        public Response SortByNameWithQuotes()
        {
            // Sorting and the quotes flag come from the server answer; this method does no
            // processing of its own.
            Response response = MakeRequest("sort_by_name_with_quotes");
            return response;
        }

        /// <summary>
        /// Метод для получения глобальных торговых площадок.
        /// </summary>
        /// <returns></returns>
        public Response GetTradingFloors()
        {
            // The public name differs from the server method it calls, "global_only".
            Response response = MakeRequest("global_only");
            return response;
        }
    }
}
