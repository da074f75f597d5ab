using System;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    /// <summary>
    /// Время формирования данных в CMS Galnerel
    /// </summary>
    [Serializable]
    public class CmsFullGenTime
    {
        /// <summary>
        /// Время формирования (в секундах)
        /// </summary>
        [JsonProperty(PropertyName = "number")]
        public decimal Number { get; set; }

        /// <summary>
        /// Подстрока, используемая для формирования комментария в теге &lt;!-- --&gt;
        /// </summary>
        [JsonProperty(PropertyName = "html_comment")]
        public string HtmlComment { get; set; }
    }
}
