/*
 * Holds a service reply whose "items" array becomes rows, each mapping field names to string
 * values, starting as an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    [System.Serializable()]
    public class Response : ResponseBase
    {
        [JsonProperty(PropertyName = "items")]
        public List<Dictionary<string, string>> Items { get; set; } = new List<Dictionary<string, string>>();
    }
}
