/*
 * Issuer lookups that each build a trimmed string dictionary and call the inherited MakeRequest.
 * Where the answer is not a plain Response, the generic form of MakeRequest picks the result type.
 * UdfFindByCode asks for a ResponseAssoc, and SearchRatingsAgenciesDictionary asks for a
 * ResponseObj with no arguments at all.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для эмитентов.
    /// </summary>
    public sealed class Emitents : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "emitents";
            }
        }

        /// <summary>
        /// Метод для поиска эмитента по подстроке.
        /// </summary>
        /// <param name="searchQuery">Строка поиска.</param>
        /// <returns></returns>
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
        /// Sends the trimmed code under "code", the same key GetInfoByEmissionCode uses, but reads
        /// the answer as a ResponseAssoc instead of a Response. Callers therefore get a different
        /// result shape from the two methods.
        /// </summary>
        public ResponseAssoc UdfFindByCode(string code)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "code", code?.Trim() }
            };

            ResponseAssoc response = MakeRequest<ResponseAssoc>("udf_find_by_code", arg);
            return response;
        }

        /// <summary>
        /// Метод выдает эмитентов по коду выпуска
        /// </summary>
        /// <param name="code">Регистрационный код выпуска.</param>
        /// <returns></returns>
        public Response GetInfoByEmissionCode(string code)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "code", code?.Trim() }
            };

            Response response = MakeRequest("get_info_by_emission_code", arg);
            return response;
        }

        /// <summary>
        /// Метод выдает словарь рэйтинговых агентств и рейтингов.
        /// </summary>
        /// <returns></returns>
        public ResponseObj SearchRatingsAgenciesDictionary()
        {
            // No parameters are sent, and the dictionary comes back as a ResponseObj.
            ResponseObj response = MakeRequest<ResponseObj>("search_ratings_agencies_dictionary");
            return response;
        }
    }
}
