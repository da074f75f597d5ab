/*
 * Loads share data from the service: one share's main record, the possible values of a search
 * field, dividends, trading history over a date range, a trading ground's priority, and share
 * suggestions. Every method logs the request, makes one call, and builds a result only when
 * CheckServerResponse accepts the reply and Items holds rows. Otherwise it returns null, having
 * logged an empty reply or, on rejection, nothing further. The reply is always handed back through
 * the out parameter, so callers can see why null came back. The methods share no state and can be
 * called in any order.
 */
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using System.Collections.Generic;

namespace ZenteVex.REST.DataLoaders
{
    class RestStocksLoader : BaseLoader<Stocks>
    {
        #region Методы для загрузки данных из выбранного источника данных
        internal static StockData LoadStockData(int stockId, out Response response)
        {
            Logger.Debug(string.Format("Получаем данные акции по идентификатору: \"{0}\"", stockId), "", 0, 1);

            response = REST.Item(stockId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили основные данные акции по идентификатору: \"{0}\"", stockId), "", 0, 1);
                    // Only the first row becomes the StockData. If there are several rows, the
                    // rest are dropped, as in the single-record emission loader.
                    return new StockData(items[0]);
                }
                Logger.Debug(string.Format("Получили пустые данные акции по идентификатору: \"{0}\"", stockId), "", 0, 1);
            }
            return null;
        }

        internal static List<Data.Dictionary> LoadSearchDictionaryData(string field, out Response response)
        {
            Logger.Debug("Получаем списки возможных значений для указанного поля: \"" + field + "\"", "", 0, 1);

            // field names the search field whose allowed values are wanted. It is sent as given,
            // and each returned row becomes one Dictionary record.
            response = REST.SearchDictionary(field);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили списки возможных значений для указанного поля: \"" + field + "\"", "", 0, 1);
                    return Data.Dictionary.Parse(items);
                }
                Logger.Debug("Получили пустые списки возможных значений для указанного поля: \"" + field + "\"", "", 0, 1);
            }
            return null;
        }

        internal static List<StockDividend> LoadStockDividendsData(int stockId, out Response response)
        {
            Logger.Debug(string.Format("Получаем данные по дивидендам для акции по идентификатору: \"{0}\"", stockId), "", 0, 1);

            response = REST.StockDividends(stockId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили данные по дивидендам для акции по идентификатору: \"{0}\"", stockId), "", 0, 1);
                    return StockDividend.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые данные по дивидендам для акции по идентификатору: \"{0}\"", stockId), "", 0, 1);
            }
            return null;
        }

        internal static List<StockTrading> LoadStockTradingsData(int stockId, string dateStartMysql, string dateEndMysql, out Response response)
        {
            Logger.Debug(string.Format("Получаем данные по торгам для акции по идентификатору: \"{0}\"", stockId), "", 0, 1);

            // The two date strings go to the service unchanged, after stockId and in
            // start-then-end order. No range check is made, so a start date later than the end
            // date is left to the service.
            response = REST.StockTradings(stockId, dateStartMysql, dateEndMysql);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили данные по торгам для акции по идентификатору: \"{0}\"", stockId), "", 0, 1);
                    return StockTrading.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые данные по торгам для акции по идентификатору: \"{0}\"", stockId), "", 0, 1);
            }
            return null;
        }

        internal static StockTradingGroundPriority LoadStockTradingGroundPriorityData(string tradingGroundId, out Response response)
        {
            Logger.Debug("Получаем приоритет торговой площадки по идентификатору: \"" + tradingGroundId + "\"", "", 0, 1);

            // The ground id is a string, unlike the integer ids used elsewhere, and only the first
            // returned row is used to build the single priority record.
            response = REST.TradingGroundsWhiteListPriority(tradingGroundId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили приоритет торговой площадки по идентификатору: \"" + tradingGroundId + "\"", "", 0, 1);
                    return new StockTradingGroundPriority(items[0]);
                }
                Logger.Debug("Получили пустой приоритет торговой площадки по идентификатору: \"" + tradingGroundId + "\"", "", 0, 1);
            }
            return null;
        }

        internal static List<StockSuggest> LoadStockSuggest(string searchString, out ResponseObj response)
        {
            Logger.Debug("Получаем данные акций по запросу: \"" + searchString + "\"", "", 0, 1);

            // The reply here is a ResponseObj, unlike the Response returned by the other methods
            // in this class, so the caller's out variable must be of that type.
            response = REST.Suggest(searchString);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили данные акций по запросу: \"" + searchString + "\"", "", 0, 1);
                    // An accepted reply with rows is parsed whole. A blank searchString is not
                    // rejected here and is still sent.
                    return StockSuggest.Parse(items);
                }
                Logger.Debug("Получили пустые данные акций по запросу: \"" + searchString + "\"", "", 0, 1);
            }
            return null;
        }
        #endregion
    }
}
