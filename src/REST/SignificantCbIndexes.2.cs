/*
 * Lists index groups and fetches their last values under the significant_cb_indexes parent.
 */
using System.Collections.Generic;

namespace ZenteVex.REST
{
    public sealed class SignificantCbIndexes : Includes.Main
    {
        public SignificantCbIndexes()
        {
            MethodParent = "significant_cb_indexes";
        }

        public Helpers.Response Groups()
        {
            return MakeRequest("groups");
        }

        /// <summary>
        /// groupsId is passed untrimmed, unlike most string arguments in these classes.
        /// </summary>
        public Helpers.Response LastValue(string groupsId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "groups", groupsId }
            };
            return MakeRequest("last_value", urlSections);
        }

    }
}
