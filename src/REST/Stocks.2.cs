/*
 * Wraps stock endpoints under the stocks parent. Several calls take a stock identifier as text and
 * first resolve it through stock_find. When the search returns items, the id of the first item
 * replaces the input; otherwise the input is used unchanged. Each such call therefore makes two
 * requests, and an id that stock_find does not match still goes through as typed. Methods that
 * take an int id skip this step.
 */
using System;
using System.Collections.Generic;
using ZenteVex.REST.Helpers;

namespace ZenteVex.REST
{
    public sealed class Stocks : Includes.Main
    {
        public Stocks()
        {
            MethodParent = "stocks";
        }

        public Helpers.Response Item(int stockId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "stockId", stockId.ToString() }
            };
            return MakeRequest("item", urlSections);
        }

        public Helpers.Response SearchDictionary(string fields)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "field", fields?.Trim() }
            };
            return MakeRequest("search_dictionary", urlSections);
        }

        public Helpers.Response StockDividends(int stockId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "stockId", stockId.ToString() }
            };
            return MakeRequest("stock_dividends", urlSections);
        }

        /// <summary>
        /// Resolves the code through StockFind first. A code matched to id "123" yields Item(123).
        /// An unmatched non-numeric code makes the int parse fail, so the empty search result
        /// itself is returned.
        /// </summary>
        public Helpers.Response StockFindItem(string stockId)
        {
            // Если в тикете нет числового кода, получаем числовой код по тикету
            var find = StockFind(stockId);
            if (find.response.items.Count > 0)
            {
                stockId = find.response.items[0]["id"];
            }

            // Only an id that parses as int can be passed to Item. This also covers numeric input
            // that stock_find did not match.
            int idInt;
            if (int.TryParse(stockId, out idInt))
            {
                return Item(idInt);
            }

            return find;
        }

        public Helpers.Response StockFind(string code)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "code", code?.Trim() }
            };
            return MakeRequest("stock_find", urlSections);
        }

        /// <summary>
        /// Sends the resolved id under id and the floor under trading_ground_id.
        /// StockTradeIndicators uses stockId and placeId for the same two values.
        /// </summary>
        public Helpers.Response StockLastPrice(string stockId, int tradingFloorId)
        {
            stockId = GetStockId(stockId);

            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "id", stockId?.Trim() },
                { "trading_ground_id", tradingFloorId.ToString() }
            };
            return MakeRequest("stock_last_price", urlSections);
        }

        public Helpers.Response StockTradeIndicators(string stockId, int tradingFloorId)
        {
            stockId = GetStockId(stockId);
            // Besides the resolved id and the floor, need_stocks_identifiers is always sent with
            // the value "1".
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "stockId", stockId?.Trim() },
                { "placeId", tradingFloorId.ToString() },
                { "need_stocks_identifiers", "1" }
            };
            return MakeRequest("stock_trade_indicators", urlSections);
        }

        /// <summary>
        /// Takes an int id, so it skips the stock_find lookup that StockTradingsFull performs.
        /// </summary>
        public Helpers.Response StockTradings(int stockId, string dateStart, string dateEnd)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "stockId", stockId.ToString() },
                { "from", dateStart?.Trim() },
                { "to", dateEnd?.Trim() }
            };
            return MakeRequest("stock_tradings", urlSections);
        }

        public Helpers.Response StockTradingsFull(string stockId, string dateStart, string dateEnd, int tradingFloorId)
        {
            stockId = GetStockId(stockId);
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "id", stockId?.Trim() },
                { "trading_ground_id", tradingFloorId.ToString() },
                { "from", dateStart?.Trim() },
                { "to", dateEnd?.Trim() },
            };
            return MakeRequest("stock_tradings_full", urlSections);
        }

        /// <summary>
        /// Returns ResponseObj through the generic MakeRequest rather than Helpers.Response.
        /// </summary>
        public ResponseObj Suggest(string searchString)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "search_string", searchString?.Trim() }
            };
            return MakeRequest<ResponseObj>("suggest", urlSections);
        }

        public Helpers.Response TradingGroundsWhiteListPriority(string tradingFloorId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "trading_ground_id", tradingFloorId?.Trim() }
            };
            return MakeRequest("trading_grounds_white_list_priority", urlSections);
        }

        /// <summary>
        /// Returns the id of the first stock_find item, or the input unchanged when nothing is
        /// found. It reads response.items directly, so both must be non-null. Callers trim the
        /// returned id again before sending it.
        /// </summary>
        private string GetStockId(string stockId)
        {
            var find = StockFind(stockId);
            if (find.response.items.Count > 0)
            {
                stockId = find.response.items[0]["id"];
            }

            return stockId;
        }

    }
}
