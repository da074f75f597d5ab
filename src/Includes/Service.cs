/*
 * Names shared by the ribbon's log entries.
 */
namespace ZenteVex.Includes
{
    public static class Service
    {
        public const string groupName = "Ribbon";
    }
}
