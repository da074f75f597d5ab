/*
 * Loads index data from the service: archived values of one index or of every index in a group
 * over a date range, the list of indexes in a group, and index suggestions by part of a name. Each
 * method logs and makes one request. It parses all rows only when CheckServerResponse accepts the
 * reply and the reply holds rows. Otherwise it returns null and leaves the reply in its out
 * parameter, so the caller can tell a failure from an empty result.
 */
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using System.Collections.Generic;

namespace ZenteVex.REST.DataLoaders
{
    class RestIndexesLoader : BaseLoader<Indexes>
    {
        #region Методы для загрузки данных из выбранного источника данных
        internal static List<IndexArchiveValue> LoadArchiveValuesData(int indexId, string dateStartMysql, string dateEndMysql, out Response response)
        {
            Logger.Debug(string.Format("Получаем архивные значения индекса по идентификатору: \"{0}\"", indexId), "", 0, 1);

            // The start and end strings are passed through exactly as given. Nothing here
            // converts, orders or checks them, so the caller must supply them in the form the
            // service expects.
            response = REST.ArchiveValues(indexId, dateStartMysql, dateEndMysql);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили архивные значения индекса по идентификатору: \"{0}\"", indexId), "", 0, 1);
                    return IndexArchiveValue.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые архивные значения индекса по идентификатору: \"{0}\"", indexId), "", 0, 1);
            }
            return null;
        }

        internal static List<IndexGroupArchiveValue> LoadGroupArchiveValuesData(int groupId, string dateStartMysql, string dateEndMysql, out Response response)
        {
            Logger.Debug(string.Format("Получаем архивные значения по индексам заданной группы по идентификатору: \"{0}\"", groupId), "", 0, 1);

            // Handles dates the same way as LoadArchiveValuesData, but is keyed by a group id and
            // parses the rows into IndexGroupArchiveValue records.
            response = REST.GroupArchiveValues(groupId, dateStartMysql, dateEndMysql);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили архивные значения по индексам заданной группы по идентификатору: \"{0}\"", groupId), "", 0, 1);
                    return IndexGroupArchiveValue.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустые архивные значения по индексам заданной группы по идентификатору: \"{0}\"", groupId), "", 0, 1);
            }
            return null;
        }

        internal static List<IndexBaseData> LoadGroupIndexItemsData(int groupId, out Response response)
        {
            Logger.Debug(string.Format("Получаем список индексов группы по идентификатору: \"{0}\"", groupId), "", 0, 1);

            // GroupIndexItems takes a list of group ids, and this loader always wraps its single
            // groupId in a one-element list, so each call asks for exactly one group.
            response = REST.GroupIndexItems(new List<int> { groupId });
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug(string.Format("Получили список индексов группы по идентификатору: \"{0}\"", groupId), "", 0, 1);
                    return IndexBaseData.Parse(items);
                }
                Logger.Debug(string.Format("Получили пустой список индексов группы по идентификатору: \"{0}\"", groupId), "", 0, 1);
            }
            return null;

        }

        internal static List<IndexesSuggest> LoadBondmapListEmissionsData(string indexPartName, out Response response)
        {
            Logger.Debug("Получаем список индексов по части наименования: \"" + indexPartName + "\"", "", 0, 1);

            // Sends indexPartName to REST.Suggest and parses the rows as IndexesSuggest records.
            // Both the log text and the record type concern indexes.
            response = REST.Suggest(indexPartName);
            if (CheckServerResponse(response))
            {
                var items = response.Response.Items;
                if (items != null && items.Count > 0)
                {
                    Logger.Debug("Получили список индексов по части наименования: \"" + indexPartName + "\"", "", 0, 1);
                    return IndexesSuggest.Parse(items);
                }
                Logger.Debug("Получили пустой список индексов по части наименования: \"" + indexPartName + "\"", "", 0, 1);
            }
            return null;
        }
        #endregion
    }
}
