/*
 * Maps each issuer report kind to a Russian progress message for three moments of filling a
 * report: the start, the finish, and the case where the report has no data. All three extension
 * methods switch over the same five report kinds and throw ArgumentException for any other value,
 * so a new report kind needs a case in each of them.
 */
using System;
using ZenteVex.REST.Data;

namespace ZenteVex.Sheets.Helpers
{

    public static class SheetsExtensions
    {
        /// <summary>
        /// Returns the message written before a report's data is put on the sheet. It pairs with
        /// ToDebugStringFillingFinish for the same report kind.
        /// </summary>
        public static string ToDebugStringFillingStart(this EIssuerReport eIssuerReport)
        {
            switch (eIssuerReport)
            {
                case EIssuerReport.CashFlow: return "Заполняем данные по движению денежных средств";
                case EIssuerReport.MsfoFinSector: return "Заполняем данные по отчетности МСФО (финансовый сектор)";
                case EIssuerReport.MsfoRealSector: return "Заполняем данные по отчетности МСФО (реальный сектор)";
                case EIssuerReport.RsbuBalance: return "Заполняем данные по бухгалтерскому балансу РСБУ";
                case EIssuerReport.RsbuProfitAndLoss: return "Заполняем данные по финансовым результатам РСБУ";
                // Reached for any value outside the five cases, including an integer cast to the
                // enum that has no member. The message holds the enum type's full name and the
                // value.
                default: throw new ArgumentException($"Неизвестный тип {eIssuerReport.GetType().FullName}: \"{eIssuerReport}\"");
            }
        }

        public static string ToDebugStringFillingFinish(this EIssuerReport eIssuerReport)
        {
            switch (eIssuerReport)
            {
                case EIssuerReport.CashFlow: return "Заполнили данные по движению денежных средств";
                case EIssuerReport.MsfoFinSector: return "Заполнили данные по отчетности МСФО (финансовый сектор)";
                case EIssuerReport.MsfoRealSector: return "Заполнили данные по отчетности МСФО (реальный сектор)";
                case EIssuerReport.RsbuBalance: return "Заполнили данные по бухгалтерскому балансу РСБУ";
                case EIssuerReport.RsbuProfitAndLoss: return "Заполнили данные по финансовым результатам РСБУ";
                default: throw new ArgumentException($"Неизвестный тип {eIssuerReport.GetType().FullName}: \"{eIssuerReport}\"");
            }
        }

        /// <summary>
        /// Returns the message for a report that has no data. Like the other two methods, it throws
        /// for an unlisted kind.
        /// </summary>
        public static string ToDebugStringDataEmpty(this EIssuerReport eIssuerReport)
        {
            switch (eIssuerReport)
            {
                case EIssuerReport.CashFlow: return "Данных по движению денежных средств нету";
                case EIssuerReport.MsfoFinSector: return "Данных по отчетности МСФО (финансовый сектор) нету";
                case EIssuerReport.MsfoRealSector: return "Данных по отчетности МСФО (реальный сектор) нету";
                case EIssuerReport.RsbuBalance: return "Данных по бухгалтерскому балансу РСБУ нету";
                case EIssuerReport.RsbuProfitAndLoss: return "Данных по финансовым результатам РСБУ нету";
                default: throw new ArgumentException($"Неизвестный тип {eIssuerReport.GetType().FullName}: \"{eIssuerReport}\"");
            }
        }
    }
}
