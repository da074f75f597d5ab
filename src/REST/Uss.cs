/*
 * Calls the "BondSearch" server method of the "uss" group with no parameters and returns the
 * Response from the inherited MakeRequest; the overload with a contact ID sends it as "contactId".
 * The method name keeps its capital letters exactly as written.
 */
using System.Collections.Generic;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using Newtonsoft.Json;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы группы uss.
    /// </summary>
    public sealed class Uss : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "uss";
            }
        }

        /// <summary>
        /// Поиск облигаций.
        /// </summary>
        /// <returns></returns>
        public Response BondSearch()
        {
            Response response = MakeRequest("BondSearch");
            return response;
        }        

        /// <summary>
        /// Поиск облигаций контакта.
        /// </summary>
        /// <param name="contactId">ID контакта.</param>
        /// <returns></returns>
        public Response BondSearch(int contactId)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "contactId", contactId.ToString() }
            };

            Response response = MakeRequest("BondSearch", arg);
            return response;
        }
    }
}
