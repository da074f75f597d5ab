/*
 * Response part contract that exposes its body as a settable string.
 */
namespace ZenteVex.REST.Helpers.ResponseParts
{
    public interface IResponse
    {
        string Body { get; set; }
    }
}
