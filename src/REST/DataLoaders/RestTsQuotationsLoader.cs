/*
 * Loads trading-system quotes from the service, either for one venue on one date or as the
 * realtime quotes of one emission. Each method checks the server response and parses a non-empty
 * item list into typed rows. It returns null when the check fails or no items arrive.
 */
using System.Collections.Generic;
using System.Linq;
using ZenteVex.REST.Data;

namespace ZenteVex.REST.DataLoaders
{
    internal class RestTsQuotationsLoader : BaseLoader<TsQuotations>
    {
        /// <summary>
        /// dateMysql goes into the request unchanged, so the caller must format it as the server
        /// expects; it is also written into the log lines.
        /// </summary>
        internal static List<TsQuotesByPlaceAndDate> LoadTsQuotesByPlaceAndDateData(int groundId, string dateMysql, out Helpers.Response response)
        {
            Logger.Debug($@"Получаем список котировок торговых систем по идентификатору: ""{groundId}"" на дату: ""{dateMysql}""");

            response = REST.ByPlaceAndDate(groundId, dateMysql);
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug($@"Получили список котировок торговых систем по идентификатору: ""{groundId}"" на дату: ""{dateMysql}""");

                    return TsQuotesByPlaceAndDate.Parse(resultList);
                }
                Logger.Debug($@"Получили пустой список котировок торговых систем по идентификатору: ""{groundId}"" на дату: ""{dateMysql}""");
            }

            return null;
        }

        /// <summary>
        /// Unlike the other loaders, this one keeps the response local, so a caller cannot tell a
        /// failed request from an empty result.
        /// </summary>
        internal static List<TsQuotesRealtimeByEmission> LoadTsQuotesRealtimeByEmissionData(int emissionId)
        {
            Logger.Debug($@"Получаем данные по реалтайм-котировкам торговых систем для эмиссии: ""{emissionId}""");

            var response = REST.RealtimeByEmission(emissionId);
            if (CheckServerResponse(response))
            {
                var resultList = response.Response.Items;
                if (resultList != null && resultList.Count > 0)
                {
                    Logger.Debug($@"Получили данные по реалтайм-котировкам торговых систем для эмиссии: ""{emissionId}""");

                    // Sorts newest first: quotes stamped 10:05 and 10:00 come back as 10:05, then
                    // 10:00.
                    return TsQuotesRealtimeByEmission.Parse(resultList).OrderByDescending(c => c.QuotationDateTime).ToList();
                }
                Logger.Debug($@"Получили пустые данные по реалтайм-котировкам торговых систем для эмиссии: ""{emissionId}""");
            }

            return null;
        }
    }
}
