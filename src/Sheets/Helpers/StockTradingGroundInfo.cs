/*
 * Holds a trading ground's id and name, a priority, and the rows of string data collected for it.
 * Data starts as an empty list and Priority starts at 0.
 */
using System.Collections.Generic;

namespace ZenteVex.Sheets.Helpers
{
    public class StockTradingGroundInfo
    {
        public string TradingGroundId { get; protected set; }
        public string TradingGroundName { get; protected set; }
        public int Priority;
        public List<Dictionary<string, string>> Data;


        public StockTradingGroundInfo(string id, string name)
        {
            TradingGroundId = id;
            TradingGroundName = name;
            Data = new List<Dictionary<string, string>>();
        }
    }

}
