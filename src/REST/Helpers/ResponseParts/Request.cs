using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    /// <summary>
    /// Данные запроса
    /// </summary>
    [Serializable]
    public class Request
    {
        /// <summary>
        /// Виджет
        /// </summary>
        [JsonProperty(PropertyName = "widget")]
        public string Widget { get; set; }

        /// <summary>
        /// Метод
        /// </summary>
        [JsonProperty(PropertyName = "method")]
        public string Method { get; set; }

        /// <summary>
        /// Формат
        /// </summary>
        [JsonProperty(PropertyName = "format")]
        public string Format { get; set; }

        /// <summary>
        /// Язык ответа
        /// </summary>
        [JsonProperty(PropertyName = "lang")]
        public string Lang { get; set; }

        /// <summary>
        /// Локаль ответа
        /// </summary>
        [JsonProperty(PropertyName = "locale")]
        public string Locale { get; set; }

        /// <summary>
        /// Признак страничного отображения
        /// </summary>
        [JsonProperty(PropertyName = "paging")]
        public int Paging { get; set; }

        /// <summary>
        /// Профили
        /// </summary>
        [JsonProperty(PropertyName = "iprofiles")]
        public List<string> IProfiles { get; set; } = new List<string>();

        /// <summary>
        /// Параметры отображения количества элементов
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public RequestQuantity Quantity { get; set; } = new RequestQuantity();
    }
}
