/*
 * Quote requests by venue and by issue. Each method puts integer IDs through ToString and trimmed
 * dates into a dictionary, passes it to the inherited MakeRequest and returns the Response as is.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using System;
using System.Collections.Generic;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для котировок бумаг
    /// </summary>
    public sealed class TsQuotations : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "tsquotations";
            }
        }
        
        /// <summary>
        /// Метод по одной заданной площадке на дату выдаёт котировки всех бумаг, у которых есть котировка на выбранной площадке. 
        /// </summary>
        /// <param name="groundId">ID торговой площадки.</param>
        /// <param name="date">Дата котировки.</param>
        /// <returns></returns>
        public Response ByPlaceAndDate(int groundId, string date)
        {
            // The venue ID is sent under the generic key "id", next to the trimmed date. A null
            // date still adds its key with a null value.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "date", date?.Trim() },
                { "id", groundId.ToString() }
            };

            Response response = MakeRequest("by_place_and_date", arg);
            return response;
        }

        /// <summary>
        /// Метод для получения актуальных котировок по всем ТЗ и торговым системам для данного выпуска.
        /// </summary>
        /// <param name="emissionId">ID выпуска.</param>
        /// <returns></returns>
        public Response RealtimeByEmission(int emissionId)
        {
            // The issue ID also goes out as "id", so the two methods differ only in the server
            // method name and the date.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", emissionId.ToString() }
            };

            Response response = MakeRequest("realtime_by_emission", arg);
            return response;
        }
    }
}
