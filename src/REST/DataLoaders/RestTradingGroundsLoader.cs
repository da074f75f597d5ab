/*
 * Loads two trading-venue lists from the service: the full list and a shorter, name-sorted list of
 * venues with quotes. Both methods take the same steps: call the endpoint, pass the response
 * through CheckServerResponse, and parse a non-empty item list. Otherwise they return null, while
 * the response still reaches the caller via the out parameter.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;

namespace ZenteVex.REST.DataLoaders
{
    internal class RestTradingGroundsLoader : BaseLoader<TradingGrounds>
    {
        internal static List<TradingGround> LoadGlobalOnlyData(out Helpers.Response response)
        {
            Logger.Debug(@"Получаем список торговых площадок");

            response = REST.GetTradingFloors();
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug(@"Получили список торговых площадок");

                    return TradingGround.Parse(resultList);
                }
                Logger.Debug(@"Получили пустой список торговых площадок");
            }

            return null;
        }

        /// <summary>
        /// Returns TradingGroundShort items rather than TradingGround. Any ordering by name comes
        /// from the server call, since no sorting happens here.
        /// </summary>
        internal static List<TradingGroundShort> LoadSortByNameWithQuotesData(out Helpers.Response response)
        {
            Logger.Debug(@"Получаем список торговых площадок с котировками, отсортированный по названию");

            response = REST.SortByNameWithQuotes();
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug(@"Получили список торговых площадок с котировками, отсортированный по названию");

                    return TradingGroundShort.Parse(resultList);
                }
                Logger.Debug(@"Получили пустой список торговых площадок с котировками, отсортированный по названию");
            }

            return null;
        }
    }
}
