/*
 * Maps country rows into an id, a subregion id and a name, and names those three keys for the
 * request.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class Country : SheetData
    {
        public int Id { get; private set; }
        public int SubregionId { get; private set; }
        public string Name { get; private set; }

        public Country(Dictionary<string, string> data)
        {
            // Both ids use the non-nullable integer helper, so a country always carries int values
            // for them, whatever the row held.
            Id = GetValueAsInt(ref data, "id");
            SubregionId = GetValueAsInt(ref data, "subregion_id");
            Name = GetValueAsString(ref data, "name");
        }

        public static string[] GetFieldsForRequest()
        {
            return new[] { "id", "subregion_id", "name" };
        }

        public static List<Country> Parse(List<Dictionary<string, string>> data)
        {
            return data?.Select(c => new Country(c)).ToList();
        }
    }
}
