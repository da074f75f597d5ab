/*
 * Loads the market participants' quotes for the watchlist with one parameterless request and
 * parses every row into MpQuotesForWatchlist records. A rejected or empty reply gives null, and
 * the out reply shows which of the two happened.
 */
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using System.Collections.Generic;

namespace ZenteVex.REST.DataLoaders
{
    class RestMpQuotationsLoader : BaseLoader<MpQuotations>
    {
        #region Методы для загрузки данных из выбранного источника данных
        internal static List<MpQuotesForWatchlist> LoadMpQuotesForWatchlistData(out Response response)
        {
            Logger.Debug("Получаем список котировок участников рынка по Watchlist'у", "", 0, 1);

            // The request takes no arguments, so the choice of watchlist is not made here.
            response = REST.MpQuotesForWatchlist();
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили список котировок участников рынка по Watchlist'у", "", 0, 1);
                    return MpQuotesForWatchlist.Parse(items);
                }
                Logger.Debug("Получили пустой список котировок участников рынка по Watchlist'у", "", 0, 1);
            }
            return null;
        }
        #endregion
    }
}
