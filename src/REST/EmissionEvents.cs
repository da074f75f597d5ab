/*
 * Offers two event searches under the emission_events parent. One passes the caller's JSON query
 * in the body argument of MakeRequest. The other sends a dictionary key chosen from the nested
 * enum, which a private switch turns into the endpoint's key string before the request is made.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.REST
{
    public sealed class EmissionEvents : Includes.Main
    {
        public enum EmissionEventDictionary
        {
            Subregion,
            Country,
            Types,
            Branch,
            Kinds
        }

        protected override string MethodParent => "emission_events";
        public Helpers.Response EventsSearch(string jsonQuery)
        { 
            return MakeRequest("events_search", null, null, jsonQuery);
        }

        public Helpers.Response EventsSearchDictionary(EmissionEventDictionary dictionaryType)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "dictionary", DictionaryTypeToString(dictionaryType) }
            };
            return MakeRequest("events_search_dictionary", parameters);
        }

        /// <summary>
        /// Four enum values map to emitent_ prefixed keys, and Kinds maps to emission_kinds. Any
        /// other value, such as (EmissionEventDictionary)7 from a cast, throws ArgumentException,
        /// so a new enum member also needs a case here.
        /// </summary>
        private string DictionaryTypeToString(EmissionEventDictionary dictionaryType)
        {
            switch (dictionaryType)
            {
                case EmissionEventDictionary.Subregion:
                    return "emitent_subregion";
                case EmissionEventDictionary.Country:
                    return "emitent_country";
                case EmissionEventDictionary.Types:
                    return "emitent_types";
                case EmissionEventDictionary.Branch:
                    return "emitent_branch";
                case EmissionEventDictionary.Kinds:
                    return "emission_kinds";
                default:
                    throw new ArgumentException();
            }
        }
    }
}
