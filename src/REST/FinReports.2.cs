/*
 * Fetches an emitter's financial reports under the fin_reports parent. The five report methods
 * differ only in endpoint name. They share one private helper that builds the emitentId, dateStart
 * and dateEnd dictionary, so the three keys stay the same across all of them. Nomenclature instead
 * takes its id as a trimmed string.
 */
using System.Collections.Generic;

namespace ZenteVex.REST
{
    public sealed class FinReports : Includes.Main
    {
        public FinReports()
        {
            MethodParent = "fin_reports";
        }

        public Helpers.Response Nomenclature(string nomenclaturesId)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "nomenclaturesId", nomenclaturesId?.Trim() }
            };
            return MakeRequest("nomenclature", parameters);
        }

        public Helpers.Response MsfoRealSector(int emitentId, string dateStart, string dateEnd)
        {
            return MakeRequest("msfo_real_sector", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        public Helpers.Response MsfoFinSector(int emitentId, string dateStart, string dateEnd)
        {
            return MakeRequest("msfo_fin_sector", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        public Helpers.Response RsbuBalance(int emitentId, string dateStart, string dateEnd)
        {
            return MakeRequest("rsbu_balance", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        public Helpers.Response RsbuProfitAndLoss(int emitentId, string dateStart, string dateEnd)
        {
            return MakeRequest("rsbu_profit_and_loss", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        public Helpers.Response CashFlow(int emitentId, string dateStart, string dateEnd)
        {
            return MakeRequest("report_cash_flow", GetUrlSections(emitentId, dateStart, dateEnd));
        }

        /// <summary>
        /// Builds a fresh dictionary on each call, so requests never share one. An emitentId of 42
        /// is sent as "42". Surrounding spaces are trimmed from both date strings, and nulls stay
        /// null.
        /// </summary>
        private Dictionary<string, string> GetUrlSections(int emitentId, string dateStart, string dateEnd)
        {
            return new Dictionary<string, string>
            {
                { "emitentId", emitentId.ToString() },
                { "dateStart", dateStart?.Trim() },
                { "dateEnd", dateEnd?.Trim() }
            };
        }
    }
}
