/*
 * Loads the financial report nomenclature for one id. It logs, calls REST.Nomenclature and parses
 * every row into Nomenclature records, returning null when the reply is rejected or has no rows.
 */
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using System.Collections.Generic;

namespace ZenteVex.REST.DataLoaders
{
    class RestFinReportsLoader : BaseLoader<FinReports>
    {
        #region Методы для загрузки данных из выбранного источника данных
        internal static List<Nomenclature> LoadNomenclatureData(string id, out Response response)
        {
            Logger.Debug("Получаем номенклатуру финансовой отчетности по идентификатору: \"" + id + "\"", "", 0, 1);

            // The id is a string here and is sent unchanged. The out response is set before the
            // check, so the caller can see why a null came back.
            response = REST.Nomenclature(id);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили номенклатуру финансовой отчетности по идентификатору: \"" + id + "\"", "", 0, 1);
                    return Nomenclature.Parse(items);
                }
                Logger.Debug("Получили пустую номенклатуру финансовой отчетности по идентификатору: \"" + id + "\"", "", 0, 1);
            }
            return null;
        }
        #endregion
    }
}
