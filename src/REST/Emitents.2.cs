/*
 * Groups emitter lookups under the emitents parent, which the constructor sets before any call.
 * Most methods return Helpers.Response. UdfFindByCode and SearchRatingsAgenciesDictionary use the
 * generic MakeRequest instead, so callers get ResponseAssoc or ResponseObj from those two.
 */
using System.Collections.Generic;
using ZenteVex.REST.Helpers;

namespace ZenteVex.REST
{
    public sealed class Emitents : Includes.Main
    {
        public Emitents()
        {
            MethodParent = "emitents";
        }

        /// <summary>
        /// A null searchQuery stays null after ?.Trim and is still added under its key.
        /// </summary>
        public Helpers.Response Suggest(string searchQuery)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "searchQuery", searchQuery?.Trim() }
            };
            return MakeRequest("suggest", parameters);
        }

        public ResponseAssoc UdfFindByCode(string code)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "code", code?.Trim() }
            };
            return MakeRequest<ResponseAssoc>("udf_find_by_code", urlSections);
        }

        public Helpers.Response GetInfoByEmissionCode(string code)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "code", code?.Trim() }
            };
            return MakeRequest("get_info_by_emission_code", parameters);
        }

        public ResponseObj SearchRatingsAgenciesDictionary()
        {
            return MakeRequest<ResponseObj>("search_ratings_agencies_dictionary");
        }

    }
}
