/*
 * Turns reference-list rows of "id" and "title" into typed entries, and names those two keys for
 * the request.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class Dictionary : SheetData
    {
        public int Id { get; private set; }
        public string Title { get; private set; }

        public Dictionary(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "id");
            Title = GetValueAsString(ref data, "title");
        }

        public static string[] GetFieldsForRequest()
        {
            return new[] { "id", "title" };
        }

        public static List<Dictionary> Parse(List<Dictionary<string, string>> data)
        {
            // Returns null, not an empty list, when given null; an empty input list gives an empty
            // result list.
            return data?.Select(c => new Dictionary(c)).ToList();
        }
    }
}
