/*
 * Reads index data under the indexes parent. It covers archive ranges for one index or a group,
 * details for several indexes or groups at once, a text search and a single value. List arguments
 * are flattened into one comma-separated id string. IndexValue adds its date key only when a date
 * is given.
 */
using System.Collections.Generic;

namespace ZenteVex.REST
{
    public sealed class Indexes : Includes.Main
    {
        public Indexes()
        {
            MethodParent = "indexes";
        }

        public Helpers.Response ArchiveValues(int indexId, string dateStart, string dateEnd)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "dateStart", dateStart?.Trim() },
                { "dateEnd", dateEnd?.Trim() },
                { "id", indexId.ToString() }
            };
            return MakeRequest("archive_values", urlSections);
        }

        /// <summary>
        /// The ids [1, 2, 3] become "1,2,3", and an empty list gives an empty string under id. A
        /// null list throws NullReferenceException at ToArray.
        /// </summary>
        public Helpers.Response IndexInfo(List<int> indexIds)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "id", string.Join(",", indexIds.ToArray()) }
            };
            return MakeRequest("item", parameters);
        }

        public Helpers.Response GroupIndexItems(List<int> groupIds)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "id", string.Join(",", groupIds.ToArray()) }
            };
            return MakeRequest("group_items", parameters);
        }

        /// <summary>
        /// Unlike ArchiveValues, this method uses from and to for the range keys and groupId for
        /// the id key.
        /// </summary>
        public Helpers.Response GroupArchiveValues(int groupId, string dateStart, string dateEnd)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "from", dateStart?.Trim() },
                { "to", dateEnd?.Trim() },
                { "groupId", groupId.ToString() }
            };
            return MakeRequest("group_archive_values", parameters);
        }

        public Helpers.Response Suggest(string searchQuery)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "searchQuery", searchQuery?.Trim() }
            };
            return MakeRequest("suggest", parameters);
        }

        public Helpers.Response IndexValue(int indexId, string date = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "id", indexId.ToString() }
            };
            // When date is null or empty the date key is left out, so the request carries only id.
            if (!string.IsNullOrEmpty(date))
            {
                parameters.Add("date", date?.Trim());
            }
            return MakeRequest("value", parameters);
        }
    }
}
