/*
 * Exposes the add-in to COM callers through one entry object. The object reports whether the user
 * is authorized and the current language as a three-letter code. It also hands out the REST data
 * clients, a translation dictionary and the shared logger as untyped objects.
 */
using System;
using System.Runtime.InteropServices;
using ZenteVex.I18N;
using ZenteVex.REST;

namespace ZenteVex.Libs.Com
{
    /// <summary>
    /// ClassInterfaceType.None means COM clients see only the members declared on IUtils, not a
    /// class interface generated from this class.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Utils : MarshalByRefObject, IUtils
    {
        public bool IsAuthorized() => ThisAddIn.IsAuthorized;

        public string GetLanguageISO() => Language.CurrentLanguage.ToISO();

        /// <summary>
        /// Each Get…Instance call creates a new client, so two callers never share client state.
        /// </summary>
        public object GetRestBondCalcInstance() => new BondCalc();

        public object GetRestDictionaryInstance() => new REST.Dictionary();

        public object GetRestEmissionsInstance() => new Emissions();

        public object GetRestEmitentsInstance() => new Emitents();

        public object GetRestETFInstance() => new ETF();

        public object GetRestFinReportsInstance() => new FinReports();

        public object GetRestIndexesInstance() => new Indexes();

        public object GetRestMutualFundsInstance() => new MutualFunds();

        public object GetRestStocksInstance() => new Stocks();

        public object GetRestPackageRequestInstance() => new PackageRequest();

        /// <summary>
        /// The translation class is kept only if the translations are already loaded and contain
        /// that class name; otherwise the dictionary returns empty strings.
        /// </summary>
        public object GetDictionaryInstance(string translationClass = "") => new I18N.Dictionary(translationClass);

        /// <summary>
        /// Unlike the REST clients, this returns the one shared logger instance on every call.
        /// </summary>
        public object GetLoggerInstance() => Logger.Instance;
    }
}
