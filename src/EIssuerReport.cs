/*
 * The issuer report types; each value is the server's report_id and the number of its report_N
 * translation key (Localization/Translations/IssuerReport.cs).
 */
namespace ZenteVex
{
    public enum EIssuerReport
    {
        RsbuProfitAndLoss = 21,
        RsbuBalance = 23,
        MsfoFinSector = 95,
        MsfoRealSector = 97,
        CashFlow = 99
    }
}
