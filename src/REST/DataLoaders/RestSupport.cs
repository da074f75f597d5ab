/*
 * Fetches monthly data points through the Support REST class and parses the rows into Datapoints.
 * A failed base check or an empty row list returns null. The raw reply always goes back through
 * the out parameter, so callers can still inspect it.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST.DataLoaders
{
	/// <summary>
	/// Загрузчик данных по датагрупам
	/// </summary>
	internal class RestSupport : BaseLoader<Support>
	{
		/// <summary>
		/// Загрузить данные по датагруппам
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных датагрупп</returns>
		internal static List<Datapoints> GetMonthlyDatapoints(out Response response)
		{
			Logger.Debug("Получаем список датапоинтов");
			response = REST.GetMonthlyDatapoints();

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили список датапоинтов");
					return Datapoints.Parse(respItems);
				}
				Logger.Debug("Получили пустой список датапоинтов");
			}
			return null;
		}
	}
}
