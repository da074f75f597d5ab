using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{

    /// <summary>
    /// Сведения об ошибке.
    /// </summary>
    [Serializable]
    public class Error
    {
        /// <summary>
        /// Сообщение в результате которого может потребоваться вмешательство человека
        /// </summary>
        [JsonProperty(PropertyName = "err_str")]
        public string Text { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [JsonProperty(PropertyName = "err_no")]
        public int Number { get; set; }

        /// <summary>
        /// Данные о разрешениях для прав событий. Если null (значение отсутствует в ответе), то неизвестно о наличие разрешения. Если 1 - разрешен, если 0 - запрещен
        /// </summary>
        [JsonProperty(PropertyName = "events_access_checked")]
        public Dictionary<string, int> EventsAccessChecked { get; set; } = new Dictionary<string, int>();
    }
}
