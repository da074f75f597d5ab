/*
 * Wraps the "dictionary" group of REST lookups: each getter passes a fixed method name to the
 * inherited MakeRequest and returns its Response unchanged. VersionInfo is the exception; it
 * downloads a JSON file from ThisAddIn.VersionInfoUrl itself and repacks three of its fields into
 * one result item.
 */
using ZenteVex.REST.Helpers;
using System;
using System.Collections.Generic;
using System.Net;

namespace ZenteVex.REST
{
    public class Dictionary: Includes.Main
    {
        protected override string MethodParent => "dictionary";

        public Response VersionInfo()
        {
            Response result = new Response();
            string version_info_json = String.Empty;
            try
            {
                // The WebClient is disposed right after the download, whether or not it succeeds.
                using (WebClient wc = new WebClient())
                {
                    version_info_json = wc.DownloadString(ThisAddIn.VersionInfoUrl);
                }
            }
            catch (Exception error)
            {
                Logger.Instance.Warning($"Ошибка при загрузке файла {ThisAddIn.VersionInfoUrl}: {error}", "REST");
                // A failed download returns at once with error number 1 and the exception message,
                // before any item is added.
                result.Error.Number = 1;
                result.Error.Text = error.Message;
                return result;
            }

            Dictionary<string, string> item = new Dictionary<string, string>();
            dynamic d = ConvertJsonToDynamic(version_info_json);
            // Because || short-circuits, a null d ends the check, so the later field reads run
            // only on a parsed object; a missing version, url_eng or url_rus field also fails.
            if (d == null || d != null && d.version == null || d != null && d.url_eng == null || d != null && d.url_rus == null)
            {
                result.Error.Number = 1;
                result.Error.Text = $"Ошибка при загрузке файла {ThisAddIn.VersionInfoUrl}: Неверный формат файла";
                Logger.Instance.Warning(result.Error.Text, "REST");
                return result;
            }
            // The three fields are copied by key into one dictionary, which becomes the single
            // item of the response.
            item["version"] = d["version"];
            item["url_eng"] = d["url_eng"];
            item["url_rus"] = d["url_rus"];
            result.Response.Items.Add(item);
            return result;
        }
        public Response GetBranches()
        {
            return MakeRequest("branches");
        }            
        public Response GetCountries()
        {
            return MakeRequest("countries");
        }
        public Response GetEmissionKinds()
        {
            return MakeRequest("emission_kinds");
        }
        public Response GetIndexMeasure()
        {
            return MakeRequest("index_measure");
        }
        public Response GetSubregions()
        {
            return MakeRequest("subregions");
        }
        public Response GetTradingGrounds()
        {
            return MakeRequest("trading_grounds");
        }
    }
}
