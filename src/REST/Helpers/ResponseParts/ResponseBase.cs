/*
 * Holds the paging counters shared by every response part, together with the raw reply text.
 */
using System;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    /// <summary>
    /// Abstract, so each concrete part adds its own data next to these counters.
    /// </summary>
    [Serializable]
    public abstract class ResponseBase : IResponse
    {
		/// <summary>
		/// Количество записей
		/// </summary>
		[JsonProperty(PropertyName = "count")]
		public int Count { get; set; }

		/// <summary>
		/// Общее количество доступных записей (при установленном количестве лимита)
		/// </summary>
		[JsonProperty(PropertyName = "total")]
		public int Total { get; set; }

		/// <summary>
		/// Ограничение
		/// </summary>
		[JsonProperty(PropertyName = "limit")]
		public int Limit { get; set; }

		/// <summary>
		/// Смещение для страничного доступа
		/// </summary>
		[JsonProperty(PropertyName = "offset")]
		public int Offset { get; set; }

		/// <summary>
		/// Страница
		/// </summary>
		[JsonProperty(PropertyName = "page")]
		public int Page { get; set; }

		/// <summary>
		/// Starts empty; the parsers overwrite it with the cleaned reply text, even when the JSON
		/// could not be read.
		/// </summary>
		[JsonProperty(PropertyName = "body")]
		public string Body { get; set; } = string.Empty;
	}
}
