/*
 * Uploads a client log file to the clientRtLog endpoint under the support parent. It builds a
 * dictionary from the two long time values and a multipart body holding the file at logFile. It
 * then calls the lower-level RequestByParameters directly and converts the returned string with
 * GetResultData.
 */
using System.Collections.Generic;
using ZenteVex.REST.Helpers;
using ZenteVex.Libs.xNet;

namespace ZenteVex.REST
{
    public sealed class Support : Includes.Main
    {

        public Support()
        {
            MethodParent = "support";
        }

        /// <summary>
        /// Отправка лог-файла с буфером ошибок клиента РТ
        /// </summary>
        public Helpers.Response ClientRtLog(long dateStartTime, long dateEndTime, string logFile)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "dateStartTime", dateStartTime.ToString() },
                { "dateEndTime", dateEndTime.ToString() }
            };

            // The part is sent as field logFile with the file name logFile.log, whatever the local
            // path is.
            MultipartContent multipartContent = new MultipartContent
            {
                {new FileContent(logFile, 32768), "logFile", "logFile.log" }
            };

            string request = RequestByParameters(
                "clientRtLog",
                null,
                parameters,
                true,
                null,
                null,
                multipartContent,
                "");
            return GetResultData(request);
        }
    }
}
