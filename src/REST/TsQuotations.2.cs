/*
 * Fetches quotations under the tsquotations parent, either for a trading ground on a date or in
 * real time for one emission.
 */
using System.Collections.Generic;

namespace ZenteVex.REST
{
    public sealed class TsQuotations : Includes.Main
    {
        public TsQuotations()
        {
            MethodParent = "tsquotations";
        }

        /// <summary>
        /// The ground id goes under id, so both methods use the same id key for different kinds of
        /// identifier.
        /// </summary>
        public Helpers.Response ByPlaceAndDate(int groundId, string date)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "date", date?.Trim() },
                { "id", groundId.ToString() }
            };
            return MakeRequest("by_place_and_date", urlSections);
        }

        public Helpers.Response RealtimeByEmission(int emissionId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "id", emissionId.ToString() }
            };
            return MakeRequest("realtime_by_emission", urlSections);
        }

    }
}
