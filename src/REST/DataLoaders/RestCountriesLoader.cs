/*
 * Fetches the country list through the SortByName endpoint of the Countries REST class and parses
 * it into Country items. A failed check or an empty list gives null. It returns the same type as
 * RestDictionaryLoader.LoadCountriesData, but it uses another REST class and endpoint.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST.DataLoaders
{
	/// <summary>
	/// Загрузчик данных по странам
	/// </summary>
	internal class RestCountriesLoader : BaseLoader<Countries>
	{
		/// <summary>
		/// Загрузить данные по странам
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных стран</returns>
		internal static List<Country> LoadCountriesData(out Response response)
		{
			Logger.Debug("Получаем список стран");
			response = REST.SortByName();

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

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
	}
}
