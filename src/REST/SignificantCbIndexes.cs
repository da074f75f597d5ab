/*
 * Significant index requests. Groups lists the available groups, and LastValue asks for the latest
 * values of the chosen ones, both through the inherited MakeRequest.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST
{
    using Helpers;
    using Includes;
    /// <summary>
    /// Методы для работы со значимыми индексами.
    /// </summary>
    public sealed class SignificantCbIndexes : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "significant_cb_indexes";
            }
        }
        
        /// <summary>
        /// Метод выдаёт список доступных групп значимых индексов.
        /// </summary>
        /// <returns></returns>
        public Response Groups()
        {
            Response response = MakeRequest("groups");
            return response;
        }
        
        /// <summary>
        /// Метод выдаёт последние значения значимых индексов выбранных групп.
        /// </summary>
        /// <param name="listGroupsId">ID групп значимых индексов.</param>
        /// <returns></returns>
        public Response LastValue(List<string> listGroupsId)
        {
            // Group IDs are joined with commas into one "groups" value, so "1" and "3" give "1,3".
            // They are not trimmed here, and a null list makes string.Join throw before any
            // request.
            Dictionary<string, string> arg = new Dictionary<string, string>
                {
                    { "groups", string.Join(",", listGroupsId) }
                };

            Response response = MakeRequest("last_value", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт последние значения значимых индексов выбранной группы.
        /// </summary>
        /// <param name="groupsId">ID группы значимых индексов.</param>
        /// <returns></returns>
        public Response LastValue(string groupsId)
        {
            return LastValue(new List<string> { groupsId });
        }
    }
}
