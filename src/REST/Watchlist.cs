/*
 * Reads the watchlist contents from the server: indexes, items sorted by status, and shares. Each
 * comes through a parameterless call to the inherited MakeRequest. The calls keep no state and are
 * independent, so they can be made in any order.
 */
namespace ZenteVex.REST
{
    using Helpers;
    using Includes;
    /// <summary>
    /// Методы для watchlist.
    /// </summary>
    public sealed class Watchlist : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "watchlist";
            }
        }
        
        /// <summary>
        /// Метод выдаёт индексы, которые есть внутри watchlist.
        /// </summary>
        /// <returns></returns>
        public Response IndexItems()
        {
            Response response = MakeRequest("indexes_items");
            return response;
        }

        /// <summary>
        /// Метод выдаёт элементы watchlist, отсортированные по статусу.
        /// </summary>
        /// <returns></returns>
        public Response SortByStatus()
        {
            Response response = MakeRequest("sort_by_status");
            return response;
        }
        
        /// <summary>
        /// Метод выдаёт акции, которые есть внутри watchlist.
        /// </summary>
        /// <returns></returns>
        public Response StocksItems()
        {
            // Shares and indexes come from separate server methods, so seeing both parts of the
            // watchlist takes two calls.
            Response response = MakeRequest("stocks_items");
            return response;
        }
    }
}
