/*
 * Fetches bond issue data from the market-data service and turns each reply into typed records:
 * single records, record lists, searches and suggestions. Every loader follows one path: log the
 * request, call the matching REST method, and pass the reply to CheckServerResponse. Only when
 * that accepts the reply and Items holds at least one row does it log success and build the
 * result. An accepted reply with no rows is logged as empty, and both that case and a rejected
 * reply return null. The tap-issue loader alone chains requests, fetching participants for each
 * auction after the first reply.
 */
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.DataLoaders
{
    /// <summary>
    /// Every method is static and stands alone, so callers may invoke them in any order. The
    /// loaders that expose the reply through an out parameter let the caller tell a rejected
    /// request from an empty one, which a bare null cannot.
    /// </summary>
    class RestEmissionsLoader : BaseLoader<Emissions>
    {
        #region Методы для загрузки данных из выбранного источника данных
        /// <summary>
        /// Builds a single EmissionData from the reply, so a reply with, say, three rows still
        /// yields one record made from row 0, and the other two are dropped.
        /// </summary>
        internal static EmissionData LoadEmissionData(int emissionId, out Response response)
        {
            Logger.Debug(string.Format("Получаем данные эмиссии по идентификатору: \"{0}\"", emissionId), "", 0, 1);

            // The out response is assigned before any check, so it is set on every path. After a
            // null result the caller can inspect it to tell a rejected request from one that came
            // back with no rows.
            response = REST.Item(emissionId);
            if (CheckServerResponse(response))
            {
                // Both the null test and the zero-count test are needed: an accepted reply may
                // carry no item list at all, and indexing items[0] in either case would throw.
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили основные данные эмиссии по идентификатору: \"{0}\"", emissionId), "", 0, 1);
                    return new EmissionData(items[0]);
                }
                Logger.Debug(string.Format("Получили пустые данные эмиссии по идентификатору: \"{0}\"", emissionId), "", 0, 1);
            }
            // Reached both when CheckServerResponse rejects the reply, in which case nothing more
            // is logged here, and when the accepted reply is empty, which was logged just above.
            return null;
        }

        /// <summary>
        /// Looks an issue up by its code and keeps only the first match, so if the code matches
        /// several issues the result depends on the order in which the service returns them.
        /// </summary>
        internal static EmissionFindData LoadEmissionFindData(string code, out Response response)
        {
            Logger.Debug("Выполняем поиск эмиссии по коду: \"" + code + "\"", "", 0, 1);

            response = REST.EmissionFind(code);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    EmissionFindData data = new EmissionFindData(items[0]);
                    Logger.Debug(string.Format("Нашли по коду: \"{0}\" эмиссию c id = \"{1}\"", code, data.Id), "", 0, 1);
                    return data;
                }
                Logger.Debug("Не нашли эмиссию по коду: \"" + code + "\"", "", 0, 1);
            }
            return null;
        }

        internal static List<EmissionTsQuotesByPeriod> LoadEmissionTSQuotesByPeriodData(int emissionId, string dateStart, string dateEnd, int groundId, out Response response)
        {
            Logger.Debug(string.Format("Получаем данные по котировкам торговых систем для эмиссии: \"{0}\" за интервал с \"{1}\" по \"{2}\"", emissionId, dateStart, dateEnd), "", 0, 1);

            // The arguments go out in a different order from this method's parameters: dates
            // first, then emissionId and groundId. Keep that order if either signature changes.
            // The date strings are passed through unchanged and are not validated here.
            response = REST.EmissionTsQuotesByPeriod(dateStart, dateEnd, emissionId, groundId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили основные данные по котировкам торговых систем для эмиссии: \"{0}\"за интервал с \"{1}\" по \"{2}\"", emissionId, dateStart, dateEnd), "", 0, 1);
                    return EmissionTsQuotesByPeriod.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые данные по котировкам торговых систем для эмиссии: \"{0}\"за интервал с \"{1}\" по \"{2}\"", emissionId, dateStart, dateEnd), "", 0, 1);
            }
            return null;
        }

        /// <summary>
        /// Unlike the loaders above, this one and the next four take no out parameter, so a null
        /// result cannot show whether the request failed or returned no rows.
        /// </summary>
        internal static List<EmissionTSQuotesLast> LoadEmissionTSQuotesLastData(int emissionId)
        {
            Logger.Debug(string.Format("Получаем данные по котировкам торговых систем для эмиссии: \"{0}\"", emissionId), "", 0, 1);

            Response response = REST.EmissionTsQuotesLast(emissionId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили основные данные по котировкам торговых систем для эмиссии: \"{0}\"", emissionId), "", 0, 1);
                    return EmissionTSQuotesLast.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые данные по котировкам торговых систем для эмиссии: \"{0}\"", emissionId), "", 0, 1);
            }
            return null;
        }

        internal static List<EmissionMPQuotes> LoadEmissionMpQuotesData(int emissionId)
        {
            Logger.Debug(string.Format("Получаем данные по котировкам участников рынка для эмиссии: \"{0}\"", emissionId), "", 0, 1);

            Response response = REST.EmissionMpQuotes(emissionId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили данные по котировкам участников рынка для эмиссии: \"{0}\"", emissionId), "", 0, 1);
                    return EmissionMPQuotes.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые данные по котировкам участников рынка для эмиссии: \"{0}\"", emissionId), "", 0, 1);
            }
            return null;
        }

        internal static List<EmissionFlow> LoadEmissionFlowData(int emissionId)
        {
            Logger.Debug(string.Format("Получаем данные по денежным потокам для эмиссии: \"{0}\"", emissionId), "", 0, 1);

            Response response = REST.EmissionFlow(emissionId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили данные по денежным потокам для эмиссии: \"{0}\"", emissionId), "", 0, 1);
                    return EmissionFlow.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые данные по денежным потокам для эмиссии: \"{0}\"", emissionId), "", 0, 1);
            }
            return null;
        }

        internal static List<EmissionOffert> LoadEmissionOffertsData(int emissionId)
        {
            Logger.Debug(string.Format("Получаем данные по условиям досрочного выкупа для эмиссии: \"{0}\"", emissionId), "", 0, 1);

            // The field list sent with the request is taken from
            // EmissionOffert.GetFieldsForRequest, the same type whose Parse turns the returned
            // rows into records.
            Response response = REST.EmissionOfferts(emissionId, EmissionOffert.GetFieldsForRequest());
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили данные по условиям досрочного выкупа для эмиссии: \"{0}\"", emissionId), "", 0, 1);
                    return EmissionOffert.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые данные по условиям досрочного выкупа для эмиссии: \"{0}\"", emissionId), "", 0, 1);
            }
            return null;
        }

        /// <summary>
        /// Makes one request for the issue's auctions and tap issues, then one more per auction for
        /// its participants. An issue with three auctions costs four requests, made one after
        /// another.
        /// </summary>
        internal static List<EmissionTapIssue> LoadEmissionTapIssuesData(int emissionId)
        {
            Logger.Debug(string.Format("Получаем информацию об аукционах и доразмещениях эмиссии: \"{0}\"", emissionId), "", 0, 1);

            Response response = REST.EmissionTapIssues(emissionId);
            if (CheckServerResponse(response))
            {

                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    // информация по аукционам
                    Logger.Debug(string.Format("Получили информацию об аукционах и доразмещениях эмиссии: \"{0}\"", emissionId), "", 0, 1);

                    var list = EmissionTapIssue.Parse(items);
                    // сортировка по дате
                    list = list.OrderBy(c => c.Date).ToList();
                    // информация по участникам аукциона или доразмещению
                    foreach (var tapIssue in list)
                    {
                        // A rejected or empty participant reply is skipped silently, without
                        // logging, and stops neither the loop nor the return. That auction simply
                        // keeps whatever ListParticipations Parse gave it.
                        var response1 = REST.EmissionParticipationTapIssues(tapIssue.Id);
                        if (CheckServerResponse(response1))
                        {
                            var items1 = response1.Response.Items;
                            if (items1 != null && items1.Count > 0)
                            {
                                Logger.Debug(string.Format("Получили информацию об участниках аукциона или доразмещения: \"{0}\"", tapIssue.Id), "", 0, 1);

                                var listParticipations = EmissionParticipationTapIssue.Parse(items1);
                                // Set on the same object that list holds, so the returned list
                                // carries the participants.
                                tapIssue.ListParticipations = listParticipations;
                            }
                        }
                    }

                    // Returned even when some or all participant requests failed, so a non-null
                    // list does not mean every auction has its participants filled in.
                    return list;
                }
                Logger.Debug(string.Format("Получили пустую информацию об аукционах и доразмещениях эмиссии: \"{0}\"", emissionId), "", 0, 1);

            }
            return null;
        }

        /// <summary>
        /// jsonQuery is sent as given and also written whole into each of this method's debug log
        /// lines. This method neither builds nor checks it.
        /// </summary>
        internal static List<EmissionEventSearch> LoadEventSearch(string jsonQuery, out Response response)
        {
            Logger.Debug("Получаем данные по событиям по запросу: \"" + jsonQuery + "\"", "", 0, 1);

            response = REST.EventsSearch(jsonQuery);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили данные по событиям по запросу: \"" + jsonQuery + "\"", "", 0, 1);
                    return EmissionEventSearch.Parse(items);
                }
                Logger.Debug("Получили пустые данные по событиям по запросу: \"" + jsonQuery + "\"", "", 0, 1);
            }
            return null;
        }

        internal static List<EmissionLatestPlacing> LoadLatestPlacingsData(string countriesId, string regionsId, string kindsId, out Response response)
        {
            Logger.Debug("Получаем данные по свежим размещениям облигаций по странам: \"" + countriesId + "\" по регионам: \"" + regionsId + "\" по типам: \"" + kindsId + "\"", "", 0, 1);

            // The three id strings go to the service as given. The loader does no splitting,
            // parsing or checking of them, so their format is the caller's concern.
            response = REST.LatestPlacings(countriesId, regionsId, kindsId);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили данные по свежим размещениям облигаций по странам: \"" + countriesId + "\" по регионам: \"" + regionsId + "\" по типам: \"" + kindsId + "\"", "", 0, 1);
                    return EmissionLatestPlacing.Parse(items);
                }
                Logger.Debug("Получили пустые данные по свежим размещениям облигаций по странам: \"" + countriesId + "\" по регионам: \"" + regionsId + "\" по типам: \"" + kindsId + "\"", "", 0, 1);
            }
            return null;
        }

        internal static List<EmissionSearch> LoadSearch(string jsonQuery, out Response response)
        {
            Logger.Debug("Получаем данные эмиссий по запросу: \"" + jsonQuery + "\"", "", 0, 1);

            response = REST.Search(jsonQuery);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили данные эмиссий по запросу: \"" + jsonQuery + "\"", "", 0, 1);
                    return EmissionSearch.Parse(items);
                }
                Logger.Debug("Получили пустые данные эмиссий по запросу: \"" + jsonQuery + "\"", "", 0, 1);
            }
            return null;
        }

        internal static List<EmissionSuggest> LoadSuggest(string searchString, out Response response)
        {
            Logger.Debug("Получаем данные эмиссий по запросу: \"" + searchString + "\"", "", 0, 1);

            // Calls Suggest2 rather than Search, and unlike LoadSearch takes a plain search string
            // instead of a JSON query. Both return null on a rejected or empty reply.
            response = REST.Suggest2(searchString);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили данные эмиссий по запросу: \"" + searchString + "\"", "", 0, 1);
                    return EmissionSuggest.Parse(items);
                }
                Logger.Debug("Получили пустые данные эмиссий по запросу: \"" + searchString + "\"", "", 0, 1);
            }
            return null;

        }
        #endregion
    }
}
