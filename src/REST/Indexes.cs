/*
 * Index requests. Each method turns its arguments into a string dictionary and passes it with a
 * server method name to the inherited MakeRequest, returning the Response as is. Lists of IDs are
 * joined with commas into one parameter, while single IDs go through ToString. The group archive
 * uses "from" and "to" for the period, whereas ArchiveValues uses "dateStart" and "dateEnd", so
 * key names differ between methods that look alike.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using System;
using System.Collections.Generic;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для работы с индексами.
    /// </summary>
    public sealed class Indexes : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "indexes";
            }
        }

        /// <summary>
        /// Метод выдаёт архив значений индекса за период.
        /// </summary>
        /// <param name="indexId">ID индекса.</param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <returns></returns>
        public Response ArchiveValues(int indexId, string dateStart, string dateEnd)
        {
            // The index ID goes out as "id" next to the two trimmed dates.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "dateStart", dateStart?.Trim() },
                { "dateEnd", dateEnd?.Trim() },
                { "id", indexId.ToString() }
            };

            Response response = MakeRequest("archive_values", arg);
            return response;
        }
        
        /// <summary>
        /// Метод выдаёт типовую информацию по заданному индексу(ам).
        /// </summary>
        /// <param name="indexIds"></param>
        public Response IndexInfo(List<int> indexIds)
        {
            // The IDs are joined with commas, so a list holding 5 and 12 gives "5,12". A null list
            // fails at ToArray before any request is made.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", string.Join(",", indexIds.ToArray()) }
            };

            Response response = MakeRequest("item", arg);
            return response;
        }

        /// <summary>
        /// Метод выдает компоненты групп индексов.
        /// </summary>
        /// <param name="groupIds"></param>
        public Response GroupIndexItems(List<int> groupIds)
        {
            // Group IDs are joined the same way as in IndexInfo, and they also go under the key
            // "id".
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", string.Join(",", groupIds.ToArray()) }
            };

            Response response = MakeRequest("group_items", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт архив значений индексов группы.
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        public Response GroupArchiveValues(int groupId, string dateStart, string dateEnd)
        {
            // Here the group ID goes under "groupId" and the period under "from" and "to".
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "from", dateStart?.Trim() },
                { "to", dateEnd?.Trim() },
                { "groupId", groupId.ToString() }
            };

            Response response = MakeRequest("group_archive_values", arg);
            return response;
        }

        /// <summary>
        /// Метод для поиска индексов по подстроке.
        /// </summary>
        /// <param name="searchQuery">Строка поиска.</param>
        public Response Suggest(string searchQuery)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "searchQuery", searchQuery?.Trim() }
            };

            Response response = MakeRequest("suggest", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт значение заданного индекса на заданную дату.
        /// </summary>
        /// <param name="indexId">ID индекса.</param>
        /// <param name="date">Дата котировки.</param>
        public Response IndexValue(int indexId, string date = null)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", indexId.ToString() }
            };
            // The date is added only when it is neither null nor empty, so a call with the default
            // sends the ID alone. A supplied date is trimmed just before it is added.
            if (!string.IsNullOrEmpty(date))
            {
                arg.Add("date", date.Trim());
            }

            Response response = MakeRequest("value", arg);
            return response;
        }
    }
}
