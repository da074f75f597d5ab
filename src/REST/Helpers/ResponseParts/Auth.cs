using System;
using Newtonsoft.Json;

namespace ZenteVex.REST.Helpers.ResponseParts
{
    /// <summary>
    /// Данные авторизации
    /// </summary>
    [Serializable]
    public class Auth
    {
        /// <summary>
        /// Логин
        /// </summary>
        [JsonProperty(PropertyName = "login")]
        public string Login { get; set; }

        /// <summary>
        /// Ф.И.О.
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Идентификатор
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор контакта
        /// </summary>
        [JsonProperty(PropertyName = "contact_id")]
        public int ContactId { get; set; }

        /// <summary>
        /// Запрошенный логин
        /// </summary>
        [JsonProperty(PropertyName = "requested_login")]
        public string RequestedLogin { get; set; }

        /// <summary>
        /// Запрошено разлогинивание
        /// </summary>
        [JsonProperty(PropertyName = "requested_logout")]
        public bool RequestedLogout { get; set; }

        /// <summary>
        /// Метод авторизации
        /// </summary>
        [JsonProperty(PropertyName = "auth_by")]
        public string AuthBy { get; set; }

        /// <summary>
        /// Статус для двухфакторной авторизации
        /// </summary>
        [JsonProperty(PropertyName = "two_factor_auth_status")]
        public string TwoFactorAuthStatus { get; set; }

        /// <summary>
        /// Код статуса для двухфакторной авторизации
        /// </summary>
        [JsonProperty(PropertyName = "two_factor_auth_status_code")]
        public int TwoFactorAuthStatusCode { get; set; }

        /// <summary>
        /// ИД устройства для двухфакторной авторизации
        /// </summary>
        [JsonProperty(PropertyName = "two_factor_auth_device_id")]
        public int TwoFactorAuthDeviceId { get; set; }
    }
}
