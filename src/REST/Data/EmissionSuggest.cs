/*
 * Turns records from the emission suggest service into typed rows, one per suggestion. Each row
 * has the issue, issuer and status ids and names, a flag, and the field and value the suggestion
 * was matched on. The constructor reads each key through the base class's typed helpers,
 * GetFieldsForRequest lists the same ten keys to send with a request, and Parse maps the service's
 * list of records to rows.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// Данные из emissions/suggest
    /// </summary>
    public class EmissionSuggest : SheetData
    {
        /// <summary>
        /// id выпуска
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// id эмитента
        /// </summary>
        public int EmitentId { get; private set; }

        /// <summary>
        /// id статуса выпуска
        /// </summary>
        public int StatusId { get; private set; }

        /// <summary>
        /// Регистрационный номер
        /// </summary>
        public string NumberOfEmission { get; private set; }

        /// <summary>
        /// Строка статуса
        /// </summary>
        public string StatusName { get; private set; }

        /// <summary>
        /// Название эмитента
        /// </summary>
        public string EmitentName { get; private set; }

        /// <summary>
        /// Строки описания. Соединённые запятыми.
        /// </summary>
        public string Document { get; private set; }

        /// <summary>
        /// Флаг - эмитент
        /// </summary>
        public bool IsEmitent { get; private set; }

        /// <summary>
        /// На поле чего был подбор
        /// </summary>
        public string MatchedParam { get; private set; }

        /// <summary>
        /// Значение на поле чего был подбор
        /// </summary>
        public string MatchedValue { get; private set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data"></param>
        public EmissionSuggest(Dictionary<string, string> data)
        {
            // All three ids use the non-nullable int helper, so they are plain ints here, while
            // EmissionSearch keeps the issuer id nullable.
            Id = GetValueAsInt(ref data, "id");

            EmitentId = GetValueAsInt(ref data, "emitent_id");

            StatusId = GetValueAsInt(ref data, "status_id");

            // Read as a string even though it is a number, so leading zeros or letters in it are
            // kept.
            NumberOfEmission = GetValueAsString(ref data, "number_of_emission");

            StatusName = GetValueAsString(ref data, "status_name");

            EmitentName = GetValueAsString(ref data, "emitent_name");

            Document = GetValueAsString(ref data, "document");

            // Read through the non-nullable bool helper, so every row has a definite true or
            // false.
            IsEmitent = GetValueAsBool(ref data, "is_emitent");

            MatchedParam = GetValueAsString(ref data, "matched_param");

            MatchedValue = GetValueAsString(ref data, "matched_value");
        }

        /// <summary>
        /// Получить полный перечень блоков данных для запроса
        /// </summary>
        /// <returns></returns>
        public static string[] GetFieldsForRequest()
        {
            // These are exactly the ten keys the constructor reads; adding a property needs both a
            // constructor read and a key here.
            return new string[]
            {
                "id",
                "emitent_id",
                "status_id",
                "number_of_emission",
                "status_name",
                "emitent_name",
                "document",
                "is_emitent",
                "matched_param",
                "matched_value"
            };
        }

        /// <summary>
        /// A null input gives null. Otherwise there is one row per record, in order.
        /// </summary>
        public static List<EmissionSuggest> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;

            return data.Select(c => new EmissionSuggest(c)).ToList();
        }
    }
}
