using System.Runtime.InteropServices;
using System.Collections.Generic;
using ZenteVex.REST.Helpers;

namespace ZenteVex.REST
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public sealed class BondCalc : Includes.Main
    {
        protected override string MethodParent => "bondcalc";

        /// <summary>
        /// Расчет текущих параметров облигации по ISIN
        /// </summary>
        /// <returns>Результат работы метода</returns>
        public new object UdfBondPropsCurrent(string code)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "code", code?.Trim() }
            };
            return MakeRequest("udf_bond_props_current", urlSections);
        }

        /// <summary>
        /// Расчет основных параметров облигации по значению исторической цены
        /// </summary>
        public new object UdfBondTsq(string code, int placeId, string date)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "code", code?.Trim() },
                { "placeId", placeId.ToString() },
                { "date", date?.Trim() }
            };
            return MakeRequest("udf_bond_tsq", urlSections);
        }

        /// <summary>
        /// Расчет основных параметров облигации по значению последней цены
        /// </summary>
        public new object UdfBondTsqRt(string bondId, int exchangeId)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "id", bondId?.Trim() },
                { "exchangeId", exchangeId.ToString() }
            };
            return MakeRequest("udf_bond_tsq_rt", urlSections);
        }

        /// <summary>
        /// Расчет параметров облигации по ISIN на дату
        /// </summary>
        public new object UdfBondPropsOnDate(string code, string date)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "code", code?.Trim() },
                { "date", date?.Trim() }
            };
            return MakeRequest("udf_bond_props_on_date", urlSections);
        }


        /// <summary>
        /// Расчет процентов и купона(НКД) для облигаций по ISIN и цене 
        /// </summary>
        public Helpers.Response ByRelCleanPrice(string code, string price, string date)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "identifier", code?.Trim() },
                { "price", price?.Trim() },
                { "date", date?.Trim() }
            };
            return MakeRequest("ByRelCleanPrice", urlSections);
        }

        /// <summary>
        /// Расчет цены облигации на основе эффективной доходности к погашению
        /// </summary>
        public Helpers.Response ByYeldToMaturityEff(string code, string yield, string date, string jsonQuery = null)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "identifier", code?.Trim() },
                { "yield", yield?.Trim() },
                { "date", date?.Trim() }
            };
            return MakeRequest("ByYeldToMaturityEff", urlSections, null, jsonQuery);
        }

        /// <summary>
        /// Расчет цены облигации на основе эффективной доходности к оферте
        /// </summary>
        public Helpers.Response ByYeldToOffertEff(string code, string yield, string date, string jsonQuery = null)
        {
            Dictionary<string, string> urlSections = new Dictionary<string, string>
            {
                { "identifier", code?.Trim() },
                { "yield", yield?.Trim() },
                { "date", date?.Trim() }
            };
            return MakeRequest("ByYeldToOffertEff", urlSections, null, jsonQuery);
        }

        /// <summary>
        /// Устарело, используйте ByRelCleanPrice
        /// </summary>
        public new object UdfBondByRelCleanPrice(string code, string price, string date)
        {
            return ByRelCleanPrice(code, price, date);
        }
    }
}
