/*
 * Loads reference data for all investment funds with one parameterless request, turning every row
 * into a MutualFund. A rejected or empty reply returns null, and the out response lets the caller
 * tell these two cases apart.
 */
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using System.Collections.Generic;

namespace ZenteVex.REST.DataLoaders
{
    class RestMutualFundsLoader : BaseLoader<MutualFunds>
    {
        #region Методы для загрузки данных из выбранного источника данных
        internal static List<MutualFund> LoadInvestmentFundsData(out Response response)
        {
            Logger.Debug("Получаем справочную информацию по инвестиционным фондам", "", 0, 1);

            response = REST.InvestmentFundsList();
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили справочную информацию по инвестиционным фондам", "", 0, 1);
                    // Every row is passed to Parse, and this loader does no filtering.
                    return MutualFund.Parse(items);
                }
                Logger.Debug("Получили пустую справочную информацию по инвестиционным фондам", "", 0, 1);
            }
            return null;
        }
        #endregion
    }
}
