/*
 * Asks the "mpquotations" group, with no parameters, for the quotes of watchlist issues through
 * the inherited MakeRequest, and returns the Response as it comes back.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для котировок mpquotations.
    /// </summary>
    public sealed class MpQuotations : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "mpquotations";
            }
        }

        /// <summary>
        /// Метод выдаёт котировки для выпусков из watchlist.
        /// </summary>
        public Response MpQuotesForWatchlist()
        {
            Response response = MakeRequest("mpquotes_for_watchlist");
            return response;
        }
    }
}
