/*
 * Exposes fund quotes to COM clients through a class marked ComVisible with no generated class
 * interface. Quotes sends a trimmed fund id and a from/to range under the mutual_funds parent.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenteVex.REST
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class MutualFunds : Includes.Main
    {
        public MutualFunds()
        {
            MethodParent = "mutual_funds";
        }

        public new object Quotes(string fundId, string from, string to)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "fundId", fundId?.Trim() },
                { "from", from?.Trim() },
                { "to", to?.Trim() }
            };
            return MakeRequest("quotes", urlSections);
        }
    }
}
