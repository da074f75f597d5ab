/*
 * Loads the list of rating agencies from the service. The result is null both when
 * CheckServerResponse rejects the reply and when the reply has no rows, and the out reply lets the
 * caller tell these two cases apart.
 */
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using System.Collections.Generic;

namespace ZenteVex.REST.DataLoaders
{
    class RestEmitentsLoader : BaseLoader<Emitents>
    {
        #region Методы для загрузки данных из выбранного источника данных
        internal static List<RatingAgency> LoadRatingsAgenciesData(out ResponseObj response)
        {
            Logger.Debug("Получаем список рейтинговых агентств", "", 0, 1);

            // This loader's reply is a ResponseObj rather than the Response used by most other
            // loaders, so callers must declare an out variable of the matching type.
            response = REST.SearchRatingsAgenciesDictionary();
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили список рейтинговых агентств", "", 0, 1);
                    return RatingAgency.Parse(items);
                }
                Logger.Debug("Получили пустой список рейтинговых агентств", "", 0, 1);
            }
            return null;
        }
        #endregion
    }
}
