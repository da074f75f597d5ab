using Newtonsoft.Json;

using System.Xml.Serialization;

namespace ZenteVex.REST.Helpers
{
    public class CmsFullGenTime
    {
        /// <summary>
        /// Номер сообщения
        /// </summary>
        [JsonProperty(PropertyName="number")]
        public decimal Number { get; set; }
        /// <summary>
        /// Текстовое содержимое сообщения
        /// </summary>
        [JsonProperty(PropertyName = "html_comment")]
        public string HtmlComment { get; set; }
    }
}
