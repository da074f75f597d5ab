/*
 * Maps each EIssuerReport value to a Russian log message. One method gives the message for the
 * start of filling, one for its end and one for when no data is present. All three methods handle
 * the same five report types in their cases. Any value without a case throws ArgumentException
 * naming the enum type and the value.
 */
using ZenteVex.Sheets.Helpers;
using System;

namespace ZenteVex.Sheets.Helpers
{
    public static class SheetsExtensions
    {
        public static string ToDebugStringFillingStart(this EIssuerReport eIssuerReport)
        {
            switch (eIssuerReport)
            {
                case EIssuerReport.CashFlow:
                    return "Заполняем данные по движению денежных средств";
                case EIssuerReport.MsfoFinSector:
                    return "Заполняем данные по отчетности МСФО (финансовый сектор)";
                case EIssuerReport.MsfoRealSector:
                    return "Заполняем данные по отчетности МСФО (реальный сектор)";
                case EIssuerReport.RsbuBalance:
                    return "Заполняем данные по бухгалтерскому балансу РСБУ";
                case EIssuerReport.RsbuProfitAndLoss:
                    return "Заполняем данные по финансовым результатам РСБУ";
                default:
                    // The message contains the enum's full type name and the value. For a value
                    // that matches no named member, the value appears as its number.
                    throw new ArgumentException(String.Format("Неизвестный тип {0}: \"{1}\"", eIssuerReport.GetType().FullName, eIssuerReport));
            }
        }

        /// <summary>
        /// Has the same cases as ToDebugStringFillingStart, each with the completed form of the
        /// message. The two methods must stay in step when a report type is added.
        /// </summary>
        public static string ToDebugStringFillingFinish(this EIssuerReport eIssuerReport)
        {
            switch (eIssuerReport)
            {
                case EIssuerReport.CashFlow:
                    return "Заполнили данные по движению денежных средств";
                case EIssuerReport.MsfoFinSector:
                    return "Заполнили данные по отчетности МСФО (финансовый сектор)";
                case EIssuerReport.MsfoRealSector:
                    return "Заполнили данные по отчетности МСФО (реальный сектор)";
                case EIssuerReport.RsbuBalance:
                    return "Заполнили данные по бухгалтерскому балансу РСБУ";
                case EIssuerReport.RsbuProfitAndLoss:
                    return "Заполнили данные по финансовым результатам РСБУ";
                default:
                    throw new ArgumentException(String.Format("Неизвестный тип {0}: \"{1}\"", eIssuerReport.GetType().FullName, eIssuerReport));
            }
        }

        /// <summary>
        /// Gives the message for a report type with no data. It also throws on unknown values, so
        /// it cannot serve as a fallback for them.
        /// </summary>
        public static string ToDebugStringDataEmpty(this EIssuerReport eIssuerReport)
        {
            switch (eIssuerReport)
            {
                case EIssuerReport.CashFlow:
                    return "Данных по движению денежных средств нету";
                case EIssuerReport.MsfoFinSector:
                    return "Данных по отчетности МСФО (финансовый сектор) нету";
                case EIssuerReport.MsfoRealSector:
                    return "Данных по отчетности МСФО (реальный сектор) нету";
                case EIssuerReport.RsbuBalance:
                    return "Данных по бухгалтерскому балансу РСБУ нету";
                case EIssuerReport.RsbuProfitAndLoss:
                    return "Данных по финансовым результатам РСБУ нету";
                default:
                    throw new ArgumentException(String.Format("Неизвестный тип {0}: \"{1}\"", eIssuerReport.GetType().FullName, eIssuerReport));
            }
        }
    }

}
