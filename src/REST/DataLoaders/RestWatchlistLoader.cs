/*
 * Loads the current user's watchlists from the service: tracked indexes, tracked emission quotes
 * and tracked stocks. All three methods share one pattern: call the endpoint, run
 * CheckServerResponse, and parse a non-empty item list into the matching type, returning null
 * otherwise. The raw response always goes back through the out parameter, and it is the only way a
 * caller can tell a server failure from an empty watchlist.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;

namespace ZenteVex.REST.DataLoaders
{
    internal class RestWatchlistLoader : BaseLoader<Watchlist>
    {
        internal static List<WatchlistIndexItem> LoadWatchlistIndexesItemData(out Helpers.Response response)
        {
            Logger.Debug(@"Получаем список отслеживаемых текущим пользователем индексов");

            response = REST.IndexItems();
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug(@"Получили список отслеживаемых текущим пользователем индексов");

                    return WatchlistIndexItem.Parse(resultList);
                }
                Logger.Debug(@"Получили пустой список отслеживаемых текущим пользователем индексов");
            }

            // Reached after a failed check, or when Items is null or has zero entries.
            return null;
        }

        /// <summary>
        /// Parses into WatchlistEmissionSortByStatus. The status ordering is whatever the server
        /// sends, since no sorting is applied here.
        /// </summary>
        internal static List<WatchlistEmissionSortByStatus> LoadWatchlistEmissionsSortByStatusData(out Helpers.Response response)
        {
            Logger.Debug(@"Получаем список отслеживаемых текущим пользователем котировок");

            response = REST.SortByStatus();
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug(@"Получили список отслеживаемых текущим пользователем котировок");

                    return WatchlistEmissionSortByStatus.Parse(resultList);
                }
                Logger.Debug(@"Получили пустой список отслеживаемых текущим пользователем котировок");
            }

            return null;
        }

        /// <summary>
        /// Stocks come from their own endpoint, separate from indexes and emissions, so each
        /// watchlist kind costs its own request.
        /// </summary>
        internal static List<WatchlistStockItem> LoadWatchlistStocksItemData(out Helpers.Response response)
        {
            Logger.Debug(@"Получаем список отслеживаемых текущим пользователем акций");

            response = REST.StocksItems();
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug(@"Получили список отслеживаемых текущим пользователем акций");

                    return WatchlistStockItem.Parse(resultList);
                }
                Logger.Debug(@"Получили пустой список отслеживаемых текущим пользователем акций");
            }

            return null;
        }
    }
}
