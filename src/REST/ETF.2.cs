/*
 * Exposes the exchange_traded_funds endpoints to COM clients. Each method builds a parameter
 * dictionary from its trimmed arguments and hands it to the inherited MakeRequest. The ?. operator
 * passes null arguments through as null values rather than throwing.
 */
using ZenteVex.REST.Helpers;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenteVex.REST
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ETF: Includes.Main
    {
        public ETF()
        {
            // Set in the constructor, so every request method already sees the endpoint group.
            MethodParent = "exchange_traded_funds";
        }

        public Response Nav(string etfID, string date)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>()
            {
                { "share_class_id", etfID?.Trim() },
                { "date", date?.Trim() },
            };

            return MakeRequest("nav", parameters);
        }

        public Response Quotes(string etfID, string tradingFloorId, string dateFrom, string dateTo)
        {
            // The tradingFloorId argument is sent under the trading_ground_id key.
            Dictionary<string, string> parameters = new Dictionary<string, string>()
            {
                { "share_class_id", etfID?.Trim() },
                { "trading_ground_id", tradingFloorId?.Trim() },
                { "from", dateFrom?.Trim() },
                { "to", dateTo?.Trim() },
            };

            return MakeRequest("quotes", parameters);
        }

        public ResponseObj ShareClassInformation(string etfID)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>()
            {
                { "share_class_id", etfID?.Trim() },
                { "assoc", "0" }
            };

            // Uses the generic MakeRequest to get a ResponseObj, always sending assoc as "0".
            return MakeRequest<ResponseObj>("share_class_information", parameters);
        }
    }
}
