/*
 * Holds a service reply whose "items" is one JSON object, read as a single map of string keys to
 * string values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    [System.Serializable()]
    public class ResponseAssoc : ResponseBase, IResponse
    {
        [JsonProperty(PropertyName = "items")]
        public Dictionary<string, string> Items { get; set; } = new Dictionary<string, string>();
    }
}
