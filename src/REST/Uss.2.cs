/*
 * Sends a single BondSearch request under the uss parent, keyed by the contact id converted to
 * text.
 */
using System.Collections.Generic;

namespace ZenteVex.REST
{
    public sealed class Uss : Includes.Main
    {
        public Uss()
        {
            MethodParent = "uss";
        }

        public Helpers.Response BondSearch(int contactId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "contactId", contactId.ToString() }
            };
            return MakeRequest("BondSearch", urlSections);
        }

    }
}
