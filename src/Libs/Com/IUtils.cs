/*
 * The COM face of the add-in's entry object: the members COM callers may reach on Utils.
 */
using System.Runtime.InteropServices;

namespace ZenteVex.Libs.Com
{
    [ComVisible(true)]
    public interface IUtils
    {
        bool IsAuthorized();

        string GetLanguageISO();

        object GetRestBondCalcInstance();

        object GetRestDictionaryInstance();

        object GetRestEmissionsInstance();

        object GetRestEmitentsInstance();

        object GetRestETFInstance();

        object GetRestFinReportsInstance();

        object GetRestIndexesInstance();

        object GetRestMutualFundsInstance();

        object GetRestStocksInstance();

        object GetRestPackageRequestInstance();

        object GetDictionaryInstance(string translationClass = "");

        object GetLoggerInstance();
    }
}
