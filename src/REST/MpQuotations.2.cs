/*
 * Makes one argument-free call to mpquotes_for_watchlist under the mpquotations parent and returns
 * its Helpers.Response.
 */
using Newtonsoft.Json;
using ZenteVex.REST.Helpers;

namespace ZenteVex.REST
{
    public sealed class MpQuotations : Includes.Main
    {
        public MpQuotations()
        {
            MethodParent = "mpquotations";
        }

        public Helpers.Response MpQuotesForWatchlist()
        {
            return MakeRequest("mpquotes_for_watchlist");
        }

    }
}
