/*
 * Wraps the bond-map endpoints under the fixed MethodParent value "bondmaps". Each method builds a
 * string dictionary of arguments when it needs one and hands it, with an endpoint name, to the
 * inherited MakeRequest. The methods share no state and can be called in any order.
 */
using System.Collections.Generic;

namespace ZenteVex.REST
{
    public sealed class BondMaps : Includes.Main
    {
        protected override string MethodParent => "bondmaps";

        public Helpers.Response BenchmarksSupportedList()
        {
            return MakeRequest("benchmarks_supported_list");
        }

        /// <summary>
        /// The integer id is sent in its ToString form, so 7 becomes "7". A null date stays null
        /// because ?.Trim only trims non-null text.
        /// </summary>
        public Helpers.Response BenchmarkValues(int benchmarkId, string date)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "id", benchmarkId.ToString() },
                { "date", date?.Trim() }
            };
            return MakeRequest("benchmarks_values", urlSections);
        }

        public Helpers.Response BondmapListEmissions(int bondMapId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "id", bondMapId.ToString() }
            };
            return MakeRequest("bondmap_list_emissions", urlSections);
        }

        public Helpers.Response ByWatchlist()
        {
            return MakeRequest("by_watchlist");
        }

        public Helpers.Response Custom()
        {
            return MakeRequest("custom");
        }

        public Helpers.Response Preconfigured() 
        {
            return MakeRequest("preconfigured");
        }
    }
}
