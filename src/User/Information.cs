using ZenteVex.REST;
using ZenteVex.REST.Helpers;
using Newtonsoft.Json;

/// <summary>
/// Модель информации о пользователе
/// </summary>
namespace ZenteVex.User
{
    /// <summary>
    /// Provides current user authorization information
    /// </summary>
    public static class Information
    {
        public static bool IsAuthorized { get; set; }
        public static int ContactId { get; set; }
    }
}
