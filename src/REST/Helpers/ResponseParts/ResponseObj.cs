/*
 * Holds a service reply whose "items" rows keep each value as an object, so values are not forced
 * into strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    [System.Serializable()]
    public class ResponseObj : ResponseBase
    {
        [JsonProperty(PropertyName = "items")]
        public List<Dictionary<string, object>> Items { get; set; } = new List<Dictionary<string, object>>();
    }
}
