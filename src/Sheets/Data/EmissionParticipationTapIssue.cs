/*
 * Describes one participant of a tap issue, parsed from a row of strings: the issuer id and name,
 * a status id and name, and a nullable hide flag. Parse turns each row returned for the
 * GetFieldsForRequest keys into one object.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    public class EmissionParticipationTapIssue : SheetData
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public int StatusId { get; private set; }
        public string StatusName { get; private set; }
        public int? HideParticipant { get; private set; }
        public EmissionParticipationTapIssue(Dictionary<string, string> data)
        {
            // Id and Name are read from the emitent_id and emitent_name keys, not from keys named
            // id and name.
            Id = GetValueAsInt(ref data, "emitent_id");
            Name = GetValueAsString(ref data, "emitent_name");
            StatusId = GetValueAsInt(ref data, "status_id");
            StatusName = GetValueAsString(ref data, "status_name");
            // HideParticipant is a nullable int rather than a bool, so it can stay unset when the
            // row has no value for it.
            HideParticipant = GetValueAsIntOrNull(ref data, "hide_participant");
        }

        public static string[] GetFieldsForRequest()
        {
            string[] fieldsForRequest =
            {
                "emitent_id",
                "emitent_name",
                "status_id",
                "status_name",
                "hide_participant"
            };

            return fieldsForRequest;
        }


        public static List<EmissionParticipationTapIssue> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionParticipationTapIssue(c)).ToList();
        }
    }
}
