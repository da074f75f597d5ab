/*
 * Loads market map data through the BondMaps REST class: benchmark values for a benchmark id on a
 * date, the issues of a preset market map, a map built from the current user's watchlist, and the
 * three lists the bond map window offers (preset maps, the user's maps, supported benchmarks) as
 * BondMapsItem rows. Each method logs, calls its endpoint, runs the base reply check and parses a
 * non-empty row list into its own item type. A failed check or an empty row list returns null. The
 * raw reply always goes back through the out parameter.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST.DataLoaders
{
	/// <summary>
	/// Загрузчик данных для карты рынка
	/// </summary>
	internal class RestBondMapsLoader : BaseLoader<BondMaps>
	{
		/// <summary>
		/// Загрузить данные для бенчмарка
		/// </summary>
		/// <param name="benchmarkId">Идентификатор бенчмарка</param>
		/// <param name="dateMysql">Дата в формате MySQL (Y-m-d)</param>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных для бенчмарка</returns>
		internal static List<BenchmarkValue> LoadBenchmarkValuesData(int benchmarkId, string dateMysql, out Response response)
		{
			Logger.Debug(string.Format("Получаем данные для бенчмарка по идентификатору: \"{0}\" на дату: \"{1}\"", benchmarkId, dateMysql));
			// The date string goes to the service unchanged; no Y-m-d check happens here.
			response = REST.BenchmarkValues(benchmarkId, dateMysql);

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug(string.Format("Получили данные для бенчмарка по идентификатору: \"{0}\" на дату: \"{1}\"", benchmarkId, dateMysql));
					return BenchmarkValue.Parse(respItems);
				}
				Logger.Debug(string.Format("Получили пустые данные для бенчмарка по идентификатору: \"{0}\" на дату: \"{1}\"", benchmarkId, dateMysql));
			}
			return null;
		}

		/// <summary>
		/// Загрузить данные для преднастроенной карта рынка
		/// </summary>
		/// <param name="bondMapId">Идентификатор карты рынка</param>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных для преднастроенной карты рынка</returns>
		internal static List<BondmapListEmission> LoadBondmapListEmissionsData(int bondMapId, out Response response)
		{
			Logger.Debug(string.Format("Получаем данные для преднастроенной карты рынка по идентификатору: \"{0}\"", bondMapId));
			// This endpoint takes only the map id, with no date argument.
			response = REST.BondmapListEmissions(bondMapId);

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug(string.Format("Получили данные для преднастроенной карты рынка по идентификатору: \"{0}\"", bondMapId));
					return BondmapListEmission.Parse(respItems);
				}
				Logger.Debug(string.Format("Получили пустые данные для преднастроенной карты рынка по идентификатору: \"{0}\"", bondMapId));
			}
			return null;
		}

		/// <summary>
		/// Загрузить данные для карты рынка, созданной на основе Watchlist
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных для карты рынка, созданной на основе Watchlist</returns>
		internal static List<BondmapByWatchlist> LoadBondmapByWatchlistData(out Response response)
		{
			Logger.Debug("Получаем данные для карты рынка на основе watchlist-а текущего пользователя");
			// No id is passed; going by the log text, the endpoint itself works out the watchlist
			// of the current user.
			response = REST.ByWatchlist();
			
			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;
				
				// An empty watchlist map gives null, the same as a failed check.
				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили данные для карты рынка на основе watchlist-а текущего пользователя");
					return BondmapByWatchlist.Parse(respItems);
				}
				Logger.Debug("Получили пустые данные для карты рынка на основе watchlist-а текущего пользователя");
			}
			return null;
		}

		/// <summary>
		/// Загрузить список преднастроенных карт рынка
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию преднастроенных карт рынка</returns>
		internal static List<BondMapsItem> LoadPreconfiguredData(out Response response)
		{
			Logger.Debug("Получаем список преднастроенных карт рынка");
			response = REST.Preconfigured();
			return ParseList(response, "преднастроенных карт рынка");
		}

		/// <summary>
		/// Загрузить список карт рынка текущего пользователя
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию карт рынка пользователя с их запросами</returns>
		internal static List<BondMapsItem> LoadCustomData(out Response response)
		{
			Logger.Debug("Получаем список карт рынка текущего пользователя");
			response = REST.Custom();
			return ParseList(response, "карт рынка текущего пользователя");
		}

		/// <summary>
		/// Загрузить список поддерживаемых бенчмарков
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию бенчмарков</returns>
		internal static List<BondMapsItem> LoadBenchmarksSupportedListData(out Response response)
		{
			Logger.Debug("Получаем список поддерживаемых бенчмарков");
			response = REST.BenchmarksSupportedList();
			return ParseList(response, "поддерживаемых бенчмарков");
		}

		/// <summary>
		/// Разобрать ответ со списком карт рынка или бенчмарков; null, если ответ не прошёл проверку или пуст
		/// </summary>
		private static List<BondMapsItem> ParseList(Response response, string listName)
		{
			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили список " + listName);
					return BondMapsItem.Parse(respItems);
				}
				Logger.Debug("Получили пустой список " + listName);
			}
			return null;
		}
	}
}
