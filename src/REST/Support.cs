/*
 * Support requests that go through the inherited RequestByParameters instead of MakeRequest,
 * converting its raw result with GetResultData. GetMonthlyDatapoints sends no parameters and an
 * empty body. ClientRtLog uploads a log file as multipart content together with the time range it
 * covers.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using System.Collections.Generic;

namespace ZenteVex.REST
{
    using ZenteVex.Libs.xNet;
    /// <summary>
    /// Группа методов поддержки.
    /// </summary>
    public sealed class Support : Main
    {
        /// <summary>
        /// Имя группы методов в URL.
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "support";
            }
        }

        /// <summary>
        /// Запрашивает ежемесячные данные.
        /// </summary>
        /// <returns></returns>
        public Response GetMonthlyDatapoints()
        {
            var result = RequestByParameters("get_monthly_datapoints", null, null, false, null, null, null, "");
            return GetResultData(result);
        }

        /// <summary>
        /// Метод для отправки отчётов
        /// </summary>
        /// <returns></returns>
        public Response ClientRtLog(long dateStartTime, long dateEndTime, string logFile)
        {

            // The range bounds are sent as plain decimal numbers from long.ToString().
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
               {"dateStartTime", dateStartTime.ToString()},
               {"dateEndTime", dateEndTime.ToString() },
            };

            // The file at logFile is read through xNet's FileContent with a 32768-byte buffer and
            // sent in the form field "logFile" under the fixed file name "logFile.log", whatever
            // the file is called on disk.
            var content = new MultipartContent
            {
                {new FileContent(logFile, 32768), "logFile", "logFile.log"}
            };

            var result = RequestByParameters("clientRtLog", null, arg, true, null, null, content, "");
            return GetResultData(result);
        }

    }
}
