using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using Newtonsoft.Json;

namespace ZenteVex.REST
{
	public sealed class Emissions : Main
	{
		public Emissions()
		{
			//Указываем родительский метод
			MethodParent = "emissions";
		}

		/// <summary>
		/// Получить список выпусков по терминам события и страны по заданному периоду
		/// </summary>
		/// <param name="dateStart">Start date of query (format YYYY-MM-DD or YYYY-MM)</param>
		/// <param name="dateEnd">End date of query (format YYYY-MM-DD or YYYY-MM)</param>
		/// <param name="eventsId">Identifiers of events (delimiter ',')</param>
		/// <param name="countriesId">Identifiers of countries (delimiter ',')</param>
		/// <param name="kindsId">Instruments identifiers</param>
		public Response ByDateEventAndCountry(string dateStart, string dateEnd, string eventsId, string countriesId,
			string kindsId = "")
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"dateStart", dateStart?.Trim()},
				{"dateEnd", dateEnd?.Trim()},
				{"type", "0"},
				{"term", eventsId?.Trim()},
				{"countriesId", countriesId?.Trim()},
				{"kindsId", kindsId?.Trim()}
			};

			return MakeRequest("by_date_event_and_country", param);
		}

		/// <summary>
		/// Получить описание выпуска по поисковой фразе
		/// </summary>
		/// <param name="term">Query phrase</param>
		public Response EmissionFind(string term)
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"term", term?.Trim()}
			};

			return MakeRequest("emission_find", param);
		}

		/// <summary>
		/// Получить описание выпуска по идентификатору
		/// </summary>
		/// <param name="id">Ident emission</param>
		public Response EmissionFlow(int id)
		{

			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"id", id.ToString()}
			};

			return MakeRequest("emission_flow", param);
		}

		/// <summary>
		/// Получить последние котировки multiple pricing по ликвидному выпуску
		/// </summary>
		/// <param name="id">Ident emission</param>
		public Response EmissionMpQuotes(int id)
		{

			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"id", id.ToString()}
			};

			return MakeRequest("emission_mpquotes", param);
		}
		
		/// <summary>
		/// Получить список новых выпусков, размещенных в рамках выбранной оферты.
		/// Не поддерживается для событий с типом события «Погашение облигаций по выбору
		/// держателей при определённых условиях» и «Изменение купонов облигаций по выбору
		/// держателей».
		/// </summary>
		/// <param name="tapIssueId">Подтверждение оферты</param>
		public Response EmissionParticipationTapIssues(int tapIssueId)
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"tap_issue_id", tapIssueId.ToString()}
			};

			return MakeRequest("emission_participation_tap_issues", param);
		}

		/// <summary>
		/// Список объявленных оферт для выпуска
		/// </summary>
		/// <param name="id">Ident emission</param>
		/// <param name="fields">List of required fields</param>
		public Response EmissionOfferts(int id, params string[] fields)
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"id", id.ToString()}
			};

			if (fields == null || fields.Length == 0)
			{
				return MakeRequest("emission_offerts", param);
			}
			else
			{
				var propsJson = "{\"fields\":" + JsonConvert.SerializeObject(fields) + "}";
				var response = RequestByParameters("emission_offerts", null, param, true, null, null, null, propsJson);
				return GetResultData(response);
			}
		}

		/// <summary>
		/// Получить условия листинга для предстоящих оферт выпуска
		/// </summary>
		/// <param name="id">Ident emission</param>
		public Response EmissionTapIssues(int id)
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"emissionId", id.ToString()}
			};

			return MakeRequest("emission_tap_issues", param);
		}

		/// <summary>
		/// Загаловок метода 'emission_tsquotes_by_period'
		/// </summary>
		/// <param name="dateStart">'Дата с' в формате ГГГГ-ММ-ДД</param>
		/// <param name="dateEnd">'Дата по' в формате ГГГГ-ММ-ДД</param>
		/// <param name="emissionId">Ид выпуска</param>
		/// <param name="groundId">Ид торговой площадки</param>
		public Response EmissionTsQuotesByPeriod(string dateStart, string dateEnd, int emissionId, int groundId = 0)
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"dateStart", dateStart?.Trim()},
				{"dateEnd", dateEnd?.Trim()},
				{"id", emissionId.ToString()},
				{"placeId", groundId.ToString()}
			};

			return MakeRequest("emission_tsquotes_by_period", param);
		}

		/// <summary>
		/// Загаловок метода 'emission_tsquotes_last'
		/// </summary>
		/// <param name="id">Ident emission</param>
		public Response EmissionTsQuotesLast(int id)
		{

			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"id", id.ToString()}
			};

			return MakeRequest("emission_tsquotes_last", param);
		}

		/// <summary>
		/// Расширенный поиск в базе выпусков по событиям
		/// </summary>
		/// <param name="jsonQuery">Search query in JSON format</param>
		public Response EventsSearch(string jsonQuery)
		{
			return MakeRequest("events_search", null, null, jsonQuery);
		}

		/// <summary>
		/// Получить расширенную информацию о выпуске
		/// </summary>
		/// <param name="id">Ident emission</param>
		public Response Item(int id)
		{

			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"id", id.ToString()}
			};

			return MakeRequest("item", param);
		}
		/// <summary>
		/// Получить список последних размещений по заданным фильтрам
		/// </summary>
		/// <param name="countriesId">Emitent countries identifiers(delimiter ',')</param>
		/// <param name="regionsId">Emitent regions identifiers(delimiter ',')</param>
		/// <param name="kindsId">Instruments identifiers(delimiter ',')</param>
		public Response LatestPlacings(string countriesId, string regionsId = "", string kindsId = "")
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"countriesId", countriesId?.Trim()},
				{"regionsId", regionsId?.Trim()},
				{"kindsId", kindsId?.Trim()}
			};

			return MakeRequest("latest_placings", param);
		}

		/// <summary>
		/// Получить диахронические свойства для составных частей неликвидного выпуска на указанную дату
		/// </summary>
		/// <param name="id">Emission identifier</param>
		/// <param name="date">Query date</param>
		public Response NonquotDiachronicProps(string id, string date)
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"emission_id", id?.Trim()},
				{"anchor_date", date?.Trim()}
			};

			return MakeRequest("nonquot_diachronic_props", param);
		}

		/// <summary>
		/// Расширенный поиск в базе выпусков
		/// </summary>
		/// <param name="jsonQuery">Search query in JSON format</param>
		public Response Search(string jsonQuery)
		{
			return MakeRequest("search", null, null, jsonQuery);
		}

		/// <summary>
		/// Получить данные типа Suggest2
		/// </summary>
		/// <param name="id">Query phrase</param>
		public Response Suggest2(string id)
		{
			var param = new System.Collections.Generic.Dictionary<string, string>
			{
				{"term", id?.Trim()}
			};

			return MakeRequest("suggest2", param);
		}
	}
}
