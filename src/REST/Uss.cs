/*
 * Calls the "BondSearch" server method of the "uss" group with no parameters and returns the
 * Response from the inherited MakeRequest. The method name keeps its capital letters exactly as
 * written.
 */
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
    }
}
