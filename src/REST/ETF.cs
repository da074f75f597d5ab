/*
 * Exchange-traded fund requests. Each method trims its string arguments, puts them in a dictionary
 * keyed by the server's parameter names and hands it to the inherited MakeRequest. The class is
 * exposed to COM with no generated class interface. All IDs, including the share class ID, are
 * taken as strings rather than integers, so no numeric check happens here.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для работы с ETF.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ETF : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "exchange_traded_funds";
            }
        }

        /// <summary>
        /// Метод выдаёт NAV для заданного класса ETF на дату.
        /// </summary>
        /// <param name="etfID">Id ETF</param>
        /// <param name="date"></param>
        public Response Nav(string etfID, string date)
        {
            // The ETF ID goes out as "share_class_id" in every method of this class, next to the
            // trimmed date.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "share_class_id", etfID?.Trim() },
                { "date", date?.Trim() }
            };

            Response response = MakeRequest("nav", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт котировки для заданного класса ETF на торговой площадке за период.
        /// </summary>
        /// <param name="etfID">Id ETF</param>
        /// <param name="tradingFloorId"></param>
        /// <param name="dateFrom">Начало периода</param>
        /// <param name="dateTo">Конец периода</param>
        public Response Quotes(string etfID, string tradingFloorId, string dateFrom, string dateTo)
        {
            // The venue is sent as "trading_ground_id" and the period as "from" and "to". Each
            // value is trimmed, and a null argument still adds its key with a null value.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "share_class_id", etfID?.Trim() },
                { "trading_ground_id", tradingFloorId?.Trim() },
                { "from", dateFrom?.Trim() },
                { "to", dateTo?.Trim() }
            };

            Response response = MakeRequest("quotes", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт информацию по классу ETF.
        /// </summary>
        /// <param name="etfID">Id ETF</param>
        public ResponseObj ShareClassInformation(string etfID)
        {
            // The flag "assoc" is always "0" here, and the answer is read as a ResponseObj rather
            // than a Response.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "share_class_id", etfID?.Trim() },
                { "assoc", "0" }
            };

            ResponseObj response = MakeRequest<ResponseObj>("share_class_information", arg);
            return response;
        }
    }
}
