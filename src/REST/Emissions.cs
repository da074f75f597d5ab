/*
 * Wraps the bond-issue group of server methods. Each public method packs its arguments into a
 * string dictionary, trimming string inputs and converting integer IDs with ToString. It then
 * hands the server method name and the dictionary to the inherited MakeRequest and returns that
 * Response unchanged. No state is kept between calls, so the methods can be called in any order.
 * Search and EventsSearch instead pass a caller-built JSON filter as the request body, and
 * EmissionOfferts switches to RequestByParameters with a JSON body when specific fields are asked
 * for.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для облигаций, еврооблигаций и еврооблигаций нерезидентов.
    /// </summary>
    public sealed class Emissions : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "emissions";
            }
        }

        /// <summary>
        /// Поиск предстоящих событий по выбранным типам выпусков на заданные даты.
        /// </summary>
        /// <param name="dateStart">Дата начала.</param>
        /// <param name="dateEnd">Дата окончания.</param>
        /// <param name="eventsId">ID событий через точку с запятой.</param>
        /// <param name="countriesId">ID стран через точку с запятой.</param>
        /// <param name="kindsId">ID типов через точку с запятой.</param>
        /// <returns></returns>
        public Response ByDateEventAndCountry(string dateStart, string dateEnd, string eventsId, string countriesId, string kindsId = "")
        {
            // The event IDs travel under the key "term", not under a key of their own, and "type"
            // is always "0". Each string is trimmed, so " 1;2 " goes out as "1;2". A null argument
            // stays null through ?.Trim(), and its key is still added with a null value.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "dateStart", dateStart?.Trim() },
                { "dateEnd", dateEnd?.Trim() },
                { "type", "0" },
                { "term", eventsId?.Trim() },
                { "countriesId", countriesId?.Trim() },
                { "kindsId", kindsId?.Trim() }
            };

            Response response = MakeRequest("by_date_event_and_country", arg);
            return response;
        }

        /// <summary>
        /// Поиск облигаций, еврооблигаций и еврооблигаций нерезидентов.
        /// </summary>
        /// <param name="term">Строка поиска.</param>
        /// <returns></returns>
        public Response EmissionFind(string term)
        {
            // Only the trimmed search text is sent. Suggest2 sends text under the same "term" key
            // but calls a different server method.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "term", term?.Trim() }
            };

            Response response = MakeRequest("emission_find", arg);
            return response;
        }

        /// <summary>
        /// Денежные потоки выпуска.
        /// </summary>
        /// <param name="id">ID выпуска.</param>
        /// <returns></returns>
        public Response EmissionFlow(int id)
        {
            // The integer ID goes through ToString, so issue 1234 is sent as "1234".
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            Response response = MakeRequest("emission_flow", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт котировки выпуска.
        /// </summary>
        /// <param name="id">ID выпуска.</param>
        /// <returns></returns>
        public Response EmissionMpQuotes(int id)
        {
            // Same single-ID shape as EmissionFlow; only the server method name differs.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            Response response = MakeRequest("emission_mpquotes", arg);
            return response;
        }

        /// <summary>
        /// Метод выдаёт данные об участии выпуска в tap-выпусках.
        /// </summary>
        /// <param name="tapIssueId">ID tap-выпуска.</param>
        /// <returns></returns>
        public Response EmissionParticipationTapIssues(int tapIssueId)
        {
            // The key here is "tap_issue_id", not the "id" used by most other issue methods, so a
            // plain issue ID passed here is sent under a different name.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "tap_issue_id", tapIssueId.ToString() }
            };

            Response response = MakeRequest("emission_participation_tap_issues", arg);
            return response;
        }


        /// <summary>
        /// Метод выдаёт оферты по выпуску.
        /// </summary>
        /// <param name="id">ID выпуска.</param>
        /// <param name="fields">Необходимые поля. Если не заданы, выдаются все поля.</param>
        /// <returns></returns>
        public Response EmissionOfferts(int id, params string[] fields)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            // A call that lists no field names gets an empty params array, and an explicit null is
            // also accepted; both take the plain path without a request body.
            if (fields == null || fields.Length == 0)
            {
                Response response = MakeRequest("emission_offerts", arg);
                return response;
            }
            else
            {
                // Field names are serialized as a JSON array inside an object, so fields "a" and
                // "b" give the body {"fields":["a","b"]}. The raw string from RequestByParameters
                // is then turned into a Response by GetResultData.
                var json = "{\"fields\":" + JsonConvert.SerializeObject(fields) + "}";
                string result = RequestByParameters("emission_offerts", null, arg, true, null, null, null, json);
                return GetResultData(result);
            }

        }

        /// <summary>
        /// Метод выдаёт tap-выпуски заданного выпуска.
        /// </summary>
        /// <param name="id">ID выпуска.</param>
        /// <returns></returns>
        public Response EmissionTapIssues(int id)
        {
            // This server method expects the issue ID under "emissionId", not "id".
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "emissionId", id.ToString() }
            };

            Response response = MakeRequest("emission_tap_issues", arg);
            return response;
        }

        
        /// <summary>
        /// Котировки выпуска на торговой площадке за период.
        /// </summary>
        /// <param name="dateStart">Начальная дата, за которую запрашиваются данные.</param>
        /// <param name="dateEnd">Конечная дата, за которую запрашиваются данные.</param>
        /// <param name="emissionId">ID выпуска.</param>
        /// <param name="groundId">ID торговой площадки.</param>
        /// <returns></returns>
        public Response EmissionTsQuotesByPeriod(string dateStart, string dateEnd, int emissionId, int groundId = 0)
        {
            // The issue goes out as "id" and the venue as "placeId". Leaving groundId at its
            // default sends "0".
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "dateStart", dateStart?.Trim() },
                { "dateEnd",  dateEnd?.Trim() },
                { "id", emissionId.ToString() },
                { "placeId", groundId.ToString() }
            };

            Response response = MakeRequest("emission_tsquotes_by_period", arg);
            return response;
        }

        /// <summary>
        /// Метод возвращает последние известные котировки выпуска.
        /// </summary>
        /// <param name="id">ID выпуска.</param>
        /// <returns></returns>
        public Response EmissionTsQuotesLast(int id)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            // Only the issue ID is sent, with no venue or period, unlike EmissionTsQuotesByPeriod.
            Response response = MakeRequest("emission_tsquotes_last", arg);
            return response;
        }

        /// <summary>
        /// Поиск событий по выпускам.
        /// </summary>
        /// <param name="jsonQuery">Фильтр поиска в виде строки в формате JSON.</param>
        public Response EventsSearch(string jsonQuery)
        {
            // The JSON filter is passed through untouched as the fourth argument with no URL
            // parameters, so building a valid query is the caller's job.
            Response response = MakeRequest("events_search", null, null, jsonQuery);
            return response;
        }

        /// <summary>
        /// Метод выдаёт информацию по выпуску.
        /// </summary>
        /// <param name="id">ID выпуска.</param>
        /// <returns></returns>
        public Response Item(int id)
        {
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            Response response = MakeRequest("item", arg);
            return response;
        }

        /// <summary>
        /// Метод выдает последние размещения отфильтрованное по countriesId, regionsId и kindsId.
        /// </summary>
        /// <param name="countriesId">ID стран через точку с запятой.</param>
        /// <param name="regionsId">ID регионов через точку с запятой.</param>
        /// <param name="kindsId">ID типов выпусков через точку с запятой.</param>
        /// <returns></returns>
        public Response LatestPlacings(string countriesId, string regionsId = "", string kindsId = "")
        {
            // Only countriesId has no default. Regions and kinds default to empty strings and are
            // always added as keys, each trimmed like the countries.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "countriesId", countriesId?.Trim() },
                { "regionsId", regionsId?.Trim() },
                { "kindsId", kindsId?.Trim() }
            };

            Response response = MakeRequest("latest_placings", arg);
            return response;
        }

        /// <summary>
        /// Метод по идентификатору выпуска на заданную дату выдаёт диахронические данные.
        /// </summary>
        /// <param name="id">ID выпуска (emission_id)</param>
        /// <param name="date">Дата (anchor_date)</param>
        /// <returns></returns>
        public Response NonquotDiachronicProps(string id, string date)
        {
            // Unlike most issue methods, the ID arrives as a string and is only trimmed, never
            // checked as a number.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "emission_id", id?.Trim() },
                { "anchor_date", date?.Trim() }
            };

            Response response = MakeRequest("nonquot_diachronic_props", arg);
            return response;
        }

        /// <summary>
        /// Метод для поиска облигаций.
        /// </summary>
        /// <param name="jsonQuery">Фильтр поиска в виде строки в формате JSON.</param>
        /// <returns></returns>
        public Response Search(string jsonQuery)
        {
            // Same body-only pattern as EventsSearch, aimed at the bond search method.
            Response response = MakeRequest("search", null, null, jsonQuery);
            return response;
        }

        /// <summary>
        /// Метод для поиска выпусков облигаций по строке.
        /// </summary>
        /// <param name="id">Строка поиска.</param>
        /// <returns>Ответ от сервера.</returns>
        public Response Suggest2(string id)
        {
            // The parameter named id is sent under the key "term", like the text of EmissionFind.
            Dictionary<string, string> arg = new Dictionary<string, string>
            {
                { "term", id?.Trim() }
            };

            Response response = MakeRequest("suggest2", arg);
            return response;
        }
    }
}
