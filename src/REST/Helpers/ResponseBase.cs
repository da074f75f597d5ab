/*
 * Defines the envelope shared by every service reply: metadata, the error zone, authorization
 * data, the echo of the request, and a response part of type T that is created on construction and
 * again when needed. The parsers in Main deserialize into a subclass of this type. They then call
 * SetResponseBody so that the raw reply text lands in that part even when parsing failed.
 */
using System;
using System.Runtime.InteropServices;
using ZenteVex.REST.Helpers.ResponseParts;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers
{
    /// <summary>
    /// Generic over the part type, so one envelope serves plain, associative and object parts; T
    /// needs a public parameterless constructor for the default part and for the one created when
    /// needed.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ResponseBase<T> : MarshalByRefObject, IResponse where T : ResponseParts.IResponse, new()
    {
        /// <summary>
		/// Признак выполнения запроса без сессии 
		/// </summary>
		[JsonProperty(PropertyName = "stateless")]
        public int Stateless { get; set; }

        /// <summary>
        /// Узел сервера Galnerel (может быть незаполнен, если запрос отработал от кэша) 
        /// </summary>
        [JsonProperty(PropertyName = "jobber")]
        public string Jobber { get; set; }

        /// <summary>
        /// Версия REST-API
        /// NB: для архитектуры версий существует функция поиска совместимой версии с заданной
        /// </summary>
        [JsonProperty(PropertyName = "api_version")]
        public string ApiVersion { get; set; }


        /// <summary>
        /// Ревизия REST-API (дополнительный признак совместимости; изменения, обратно-несовместимые с предыдущей ревизией, помечаются фаталом в зоне ошибок)
        /// </summary>
        [JsonProperty(PropertyName = "api_revision")]
        public string ApiRevision { get; set; }

        
        /// <summary>
        /// Recreates the part when deserialization set it to null, for example from "Response":
        /// null, so the body can always be stored; overrides must keep that guarantee, because the
        /// parsers call it on every result.
        /// </summary>
        public virtual void SetResponseBody(string body)
        {
            if(Response == null) Response = new T();
            T res = Response;
            res.Body = body;
        }

        /// <summary>
		/// Ответ REST-API
		/// </summary>
		[JsonProperty(PropertyName = "Response")]
        public T Response { get; set; } = new T();

        /// <summary>
        /// Время формирования данных в CMS Galnerel 
        /// </summary>
        [JsonProperty(PropertyName = "cms_full_gen_time")]
        public ResponseParts.CmsFullGenTime CmsFullGenTime { get; set; } = new ResponseParts.CmsFullGenTime();

        /// <summary>
        /// Данные запроса (технические) 
        /// </summary>
        [JsonProperty(PropertyName = "request")]
        public Request Request { get; set; } = new Request();

        /// <summary>
        /// Зона ошибок REST-API
        /// </summary>
        [JsonProperty(PropertyName = "error")]
        public Error Error { get; set; } = new Error();

        /// <summary>
        /// Данные авторизации
        /// </summary>
        [JsonProperty(PropertyName = "auth")]
        public Auth Auth { get; set; } = new Auth();
    }
}
