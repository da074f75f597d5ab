/*
 * Holds the same reply shape as Response, but its response part is a ResponseParts.ResponseAssoc;
 * both types implement IResponse, so either can be the T of a generic parse. SetResponseBody
 * writes the raw text straight into that part.
 */
using System;
using System.Runtime.InteropServices;
using ZenteVex.REST.Helpers.ResponseParts;

namespace ZenteVex.REST.Helpers
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ResponseAssoc : MarshalByRefObject, IResponse
    {
        public CmsFullGenTime cms_full_gen_time { get; set; } = new CmsFullGenTime();
        public int stateless { get; set; }
        public string jobber { get; set; }
        public string api_version { get; set; }
        public string api_revision { get; set; }
        public Request request { get; set; } = new Request();
        public Error error { get; set; } = new Error();
        public Auth auth { get; set; } = new Auth();
        public ResponseParts.ResponseAssoc response { get; set; } = new ResponseParts.ResponseAssoc();

        public void SetResponseBody(string body)
        {
            response.body = body;
        }
    }
}
