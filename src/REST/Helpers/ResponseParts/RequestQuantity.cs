using System;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    /// <summary>
    /// Класс с настройками отображением записей в запросе
    /// </summary>
    [Serializable]
    public class RequestQuantity
    {
        /// <summary>
        /// Ограничение на число возвращаемых записей
        /// </summary>
        [JsonProperty(PropertyName = "limit")]
        public int Limit { get; set; }

        /// <summary>
        /// Смещение (от начала данных result_set запроса)
        /// </summary>
        [JsonProperty(PropertyName = "offset")]
        public int Offset { get; set; }
    }
}
