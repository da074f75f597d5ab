/*
 * Loads the list of rating agencies, and the issuers found by name or by an issue's code, from the
 * service. The result is null both when CheckServerResponse rejects the reply and when the reply
 * has no rows, and the out reply lets the caller tell these two cases apart.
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

        internal static List<EmitentSuggest> LoadSuggestData(string searchQuery, out Response response)
        {
            Logger.Debug("Получаем список эмитентов по запросу: \"" + searchQuery + "\"", "", 0, 1);

            response = REST.Suggest(searchQuery);
            return ParseEmitents(response, searchQuery);
        }

        internal static List<EmitentSuggest> LoadInfoByEmissionCodeData(string code, out Response response)
        {
            Logger.Debug("Получаем список эмитентов по коду выпуска: \"" + code + "\"", "", 0, 1);

            response = REST.GetInfoByEmissionCode(code);
            return ParseEmitents(response, code);
        }

        private static List<EmitentSuggest> ParseEmitents(Response response, string query)
        {
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили список эмитентов по запросу: \"" + query + "\"", "", 0, 1);
                    return EmitentSuggest.Parse(items);
                }
                Logger.Debug("Получили пустой список эмитентов по запросу: \"" + query + "\"", "", 0, 1);
            }
            return null;
        }
        #endregion
    }
}
