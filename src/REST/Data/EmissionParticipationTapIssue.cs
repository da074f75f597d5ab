/*
 * Represents one participant in a tap issue of a bond: the issuer id and name, a status id and
 * name, and a hide flag. Parse builds one row per service record for the keys listed by
 * GetFieldsForRequest.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class EmissionParticipationTapIssue : SheetData
    {
        /// <summary>
        /// Id is filled from "emitent_id" and Name from "emitent_name". Id and StatusId are plain
        /// int, while HideParticipant is int? and may be empty.
        /// </summary>
        public int Id { get; private set; }
        public string Name { get; private set; }
        public int StatusId { get; private set; }
        public string StatusName { get; private set; }
        public int? HideParticipant { get; private set; }

        public EmissionParticipationTapIssue(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "emitent_id");
            Name = GetValueAsString(ref data, "emitent_name");
            StatusId = GetValueAsInt(ref data, "status_id");
            StatusName = GetValueAsString(ref data, "status_name");
            HideParticipant = GetValueAsIntOrNull(ref data, "hide_participant");
        }

        public static string[] GetFieldsForRequest()
        {
            return new string[] { "emitent_id", "emitent_name", "status_id", "status_name", "hide_participant" };
        }

        /// <summary>
        /// Null gives null; otherwise rows follow the order of the records.
        /// </summary>
        public static List<EmissionParticipationTapIssue> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionParticipationTapIssue(c)).ToList();
        }
    }
}
