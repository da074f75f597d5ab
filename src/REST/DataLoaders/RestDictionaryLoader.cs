/*
 * Fetches the country and subregion lists through the Dictionary REST class and parses them into
 * Country and Subregion items. Both methods log the request and return the raw reply through the
 * out parameter. They return a list only when the reply passes the base check and has at least one
 * row; otherwise they return null.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST.DataLoaders
{
	/// <summary>
	/// Загрузчик данных для словарей
	/// </summary>
	internal class RestDictionaryLoader : BaseLoader<Dictionary>
	{
		/// <summary>
		/// Загрузить данные для списка стран
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных для списка стран</returns>
		internal static List<Country> LoadCountriesData(out Response response)
		{
			Logger.Debug("Получаем список стран");
			// response is assigned before any check, so the caller can inspect the server's reply
			// even when this method returns null.
			response = REST.GetCountries();

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				// An empty Items list takes the null path instead of reaching Country.Parse, so
				// callers get null for both a failed reply and an empty one.
				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили список стран");
					return Country.Parse(respItems);
				}
				Logger.Debug("Получили пустой список стран");
			}
			return null;
		}

		/// <summary>
		/// Загрузить данные для списка субрегионов
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных для субрегионов</returns>
		internal static List<Subregion> LoadSubregionsData(out Response response)
		{
			Logger.Debug("Получаем список субрегионов");
			// Same flow as the countries method, using the subregion endpoint and Subregion.Parse.
			response = REST.GetSubregions();

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили список субрегионов");
					return Subregion.Parse(respItems);
				}
				Logger.Debug("Получили пустой список субрегионов");
			}
			return null;
		}
	}
}
