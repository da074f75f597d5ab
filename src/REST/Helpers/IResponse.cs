/*
 * Response contract exposing error, auth and generation-time parts, filled from a body string.
 */
using ZenteVex.REST.Helpers.ResponseParts;

namespace ZenteVex.REST.Helpers
{
    public interface IResponse    
    {
        Error Error { get; set; }

        Auth Auth { get; set; }

        ResponseParts.CmsFullGenTime CmsFullGenTime { get; set; }

        void SetResponseBody(string body);
    }
}
