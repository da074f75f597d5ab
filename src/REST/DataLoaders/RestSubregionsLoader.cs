/*
 * Requests the subregion list through REST and converts its items with Subregion.Parse, always
 * handing the raw response back through the out parameter so callers can inspect a failure.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;

namespace ZenteVex.REST.DataLoaders
{
    internal class RestSubregionsLoader : BaseLoader<Subregions>
    {
        internal static List<Subregion> LoadSubregionsData(out Helpers.Response response)
        {
            Logger.Debug(@"Получаем список субрегионов");

            response = REST.Items();
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug(@"Получили список субрегионов");

                    return Subregion.Parse(resultList);
                }
                Logger.Debug(@"Получили пустой список субрегионов");
            }

            // Null covers both a failed server check and an empty list.
            return null;
        }
    }
}
