/*
 * Share requests. Most methods build a dictionary and call the inherited MakeRequest once. Methods
 * that accept a share as a string first resolve it through StockFind: if the lookup returns at
 * least one item, the first item's "id" replaces the input; otherwise the input is sent as given.
 * Those methods therefore make two server calls. StockFindItem goes further and fetches the full
 * share record through Item when the resolved value parses as an integer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST
{
    using Helpers;
    using Includes;
    /// <summary>
    /// Методы для работы с акциями.
    /// </summary>
    public sealed class Stocks : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "stocks";
            }
        }

        /// <summary>
        /// The integer ID goes under "stockId", while StockLastPrice and StockTradingsFull use "id"
        /// for the same kind of value.
        /// </summary>
        public Response Item(int stockId)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "stockId", stockId.ToString() }
            };

            Response response = MakeRequest("item", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт словари значений заданных полей для акций
        /// </summary>
        /// <param name="fields">Коды полей (через запятую)</param>
        /// <returns>Ответ сервера.</returns>
        public Response SearchDictionary(string fields)
        {
            // The codes are passed as one trimmed string under the singular key "field", with no
            // splitting on commas.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "field", fields?.Trim() }
            };

            Response response = MakeRequest("search_dictionary", arg);
            return response;
        }

        public Response StockDividends(int stockId)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "stockId", stockId.ToString() }
            };

            Response response = MakeRequest("stock_dividends", arg);
            return response;
        }

        /// <summary>
        /// Returns the share record when the value resolves to an integer, and the StockFind answer
        /// otherwise.
        /// </summary>
        public Response StockFindItem(string stockId)
        {

            // The first match wins, so a code with several matches resolves to whichever item the
            // server lists first.
            var response = StockFind(stockId);
            if (response.Response.Items.Count > 0)
                stockId = response.Response.Items[0]["id"];

            // If the lookup found nothing, a numeric input is used directly: "77" with no match
            // still calls Item(77). A non-numeric input with no match returns the lookup answer
            // with its zero items.
            if (int.TryParse(stockId, out int id))
                return Item(id);

            return response;
        }

        /// <summary>
        /// Метод выдаёт ID выпуска акции по коду выпуска.
        /// </summary>
        /// <param name="code">Код выпуска.</param>
        /// <returns>Ответ сервера.</returns>
        public Response StockFind(string code)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "code", code?.Trim() }
            };

            Response response = MakeRequest("stock_find", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт последнюю цену акции на заданной торговой площадке. 
        /// </summary>
        /// <param name="stockId">ID или код акции.</param>
        /// <param name="tradingFloorId">ID торговой площадки.</param>
        /// <returns>Ответ сервера.</returns>
        public Response StockLastPrice(string stockId, int tradingFloorId)
        {
            // Resolving a code to an ID adds a StockFind round trip before the price request.
            stockId = GetStockId(stockId);
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", stockId?.Trim() },
                { "trading_ground_id", tradingFloorId.ToString() }
            };

            Response response = MakeRequest("stock_last_price", arg);
            return response;
        }

        /// <summary>
        /// Метод выдает торговые индикаторы на заданную акцию и торговую площадку.
        /// </summary>
        /// <param name="stockId">ID акции.</param>
        /// <param name="tradingFloorId">ID торговой площадки.</param>
        /// <returns>Ответ сервера.</returns>
        public Response StockTradeIndicators(string stockId, int tradingFloorId)
        {
            stockId = GetStockId(stockId);
            // The resolved ID goes under "stockId" and the venue under "placeId", and
            // "need_stocks_identifiers" is always "1". StockLastPrice instead uses "id" and
            // "trading_ground_id".
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "stockId", stockId?.Trim() },
                {"placeId", tradingFloorId.ToString()},
                {"need_stocks_identifiers", "1" }
            };

            Response response = MakeRequest("stock_trade_indicators", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт торги по заданной акции за период.
        /// </summary>
        /// <param name="stockId">ID акции.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns>Ответ сервера.</returns>
        public Response StockTradings(int stockId, string dateStart, string dateEnd)
        {
            // This method takes an integer and skips the StockFind resolution used by the
            // string-based methods.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "stockId", stockId.ToString() },
                { "from", dateStart?.Trim() },
                { "to", dateEnd?.Trim() }
            };

            Response response = MakeRequest("stock_tradings", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт котировки по заданной акции на выбранной площадке за период.
        /// </summary>
        /// <param name="stockId">ID акции.</param>
        /// <param name="tradingFloorId">ID торговой площадки.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns>Ответ сервера.</returns>
        public Response StockTradingsFull(string stockId, string dateStart, string dateEnd, int tradingFloorId)
        {
            // Resolution happens before the dictionary is built, so the trimmed value sent is
            // either the found ID or the original input.
            stockId = GetStockId(stockId);
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", stockId?.Trim() },
                { "trading_ground_id", tradingFloorId.ToString() },
                { "from", dateStart?.Trim() },
                { "to", dateEnd?.Trim() }
            };

            Response response = MakeRequest("stock_tradings_full", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт акции, найденные по заданной строке.
        /// </summary>
        /// <param name="searchString">Строка поиска.</param>
        /// <returns>Ответ сервера.</returns>
        public ResponseObj Suggest(string searchString)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "search_string", searchString?.Trim() }
            };

            // The answer is read as a ResponseObj, not a Response.
            ResponseObj response = MakeRequest<ResponseObj>("suggest", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт приоритеты белого списка торговых площадок.
        /// </summary>
        /// <param name="tradingFloorId">ID торговой площадки.</param>
        /// <returns>Ответ от сервера.</returns>
        public Response TradingGroundsWhiteListPriority(string tradingFloorId)
        {
            // The venue ID is a string here and is trimmed, unlike the integer venue IDs of the
            // price methods.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "trading_ground_id", tradingFloorId?.Trim() }
            };

            Response response = MakeRequest("trading_grounds_white_list_priority", arg);
            return response;
        }

        /// <summary>
        /// Shared by the string-based price and trading methods. Returns the first found item's
        /// "id", or the input unchanged when nothing is found. A value that is already an ID
        /// therefore passes through when the lookup by code returns no items.
        /// </summary>
        private string GetStockId(string stockId)
        {
            var response = StockFind(stockId);
            if (response.Response.Items.Count>0)
                stockId = response.Response.Items[0]["id"];

            return stockId;
        }
    }
}
