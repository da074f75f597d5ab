/*
 * Asks the bond calculator on the web service for an issue's figures on a given date. The figures
 * can be based on a given clean price, on an effective yield to maturity, or on an effective yield
 * to offer. The rows are parsed into BondByCalc. All three methods follow one flow: log the
 * inputs, call the BondCalc endpoint on a fresh client, run the base reply check, and parse only a
 * non-empty row list, returning null otherwise. The raw reply always comes back through the out
 * parameter.
 */
using System.Collections.Generic;
using ZenteVex.REST.Data;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST.DataLoaders
{
	/// <summary>
	/// Загрузчик данных для калькулятора по выпускам
	/// </summary>
	internal class RestBondCalcLoader : BaseLoader<BondCalc>
	{
		/// <summary>
		/// Получить параметры выпуска к чистой цене
		/// </summary>
		/// <param name="id">Идентификатор выпуска</param>
		/// <param name="price">Чистая цена выпуска</param>
		/// <param name="dateMysql">Дата в формате MySQL (Y-m-d)</param>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных выпуска</returns>
		internal static List<BondByCalc> LoadBondByRelCleanPriceData(string id, string price, string dateMysql, out Response response)
		{
			// id, price and date are strings passed to the service unchanged. Nothing here checks
			// that price is a number or that the date is Y-m-d, so bad input shows up only in the
			// server's reply.
			Logger.Debug("Получаем параметры выпуска от чистой цены по идентификатору: \"" + id + "\" по цене: \"" + price + "\" на дату: \"" + dateMysql + "\"");
			response = REST.ByRelCleanPrice(id, price, dateMysql);

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				// An empty Items list is logged and falls through to null, the same result as a
				// failed check; only the out response tells the two apart.
				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили параметры выпуска от чистой цены по идентификатору: \"" + id + "\" по цене: \"" + price + "\" на дату: \"" + dateMysql + "\"");
					return BondByCalc.Parse(respItems);
				}
				Logger.Debug("Получили пустые параметры выпуска от чистой цены по идентификатору: \"" + id + "\" по цене: \"" + price + "\" на дату: \"" + dateMysql + "\"");
			}
			return null;
		}

		/// <summary>
		/// Загрузить параметры выпуска по доходности к погашению
		/// </summary>
		/// <param name="id">Идентификатор выпуска</param>
		/// <param name="yield">Доходность к погашению выпуска</param>
		/// <param name="dateMysql">Дата в формате MySQL (Y-m-d)</param>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных выпуска</returns>
		internal static List<BondByCalc> LoadBondByYeldToMaturityEffData(string id, string yield, string dateMysql, out Response response)
		{
			Logger.Debug("Получаем параметры выпуска по доходности к погашению (эффективной) по идентификатору: \"" + id + "\" по доходности: \"" + yield + "\" на дату: \"" + dateMysql + "\"");
			// Same flow as the clean price method, with a yield string instead of a price; the
			// yield is sent as given, so its decimal format is whatever the caller passes.
			response = REST.ByYeldToMaturityEff(id, yield, dateMysql);

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили параметры выпуска по доходности к погашению (эффективной) по идентификатору: \"" + id + "\" по доходности: \"" + yield + "\" на дату: \"" + dateMysql + "\"");
					return BondByCalc.Parse(respItems);
				}
				Logger.Debug("Получили пустые параметры выпуска по доходности к погашению (эффективной) по идентификатору: \"" + id + "\" по доходности: \"" + yield + "\" на дату: \"" + dateMysql + "\"");
			}
			return null;
		}

		/// <summary>
		/// Загрузить данные параметров выпуска по доходности к оферте
		/// </summary>
		/// <param name="id">Идентификатор выпуска</param>
		/// <param name="yield">Доходность к оферте выпуска</param>
		/// <param name="dateMysql">Дата в формате MySQL (Y-m-d)</param>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Коллекцию данных выпуска</returns>
		internal static List<BondByCalc> LoadBondByYeldToOffertEffData(string id, string yield, string dateMysql, out Response response)
		{
			Logger.Debug("Получаем параметры выпуска по доходности к оферте (эффективной) по идентификатору: \"" + id + "\" по доходности: \"" + yield + "\" на дату: \"" + dateMysql + "\"");
			// Differs from the maturity method only in the endpoint called and the log text, which
			// refers to the offer.
			response = REST.ByYeldToOffertEff(id, yield, dateMysql);

			if (CheckServerResponse(response))
			{
				List<Dictionary<string, string>> respItems = response.Response.Items;

				if (respItems != null
				    && respItems.Count > 0)
				{
					Logger.Debug("Получили параметры выпуска по доходности к оферте (эффективной) по идентификатору: \"" + id + "\" по доходности: \"" + yield + "\" на дату: \"" + dateMysql + "\"");
					return BondByCalc.Parse(respItems);
				}
				Logger.Debug("Получили пустые параметры выпуска по доходности к оферте (эффективной) по идентификатору: \"" + id + "\" по доходности: \"" + yield + "\" на дату: \"" + dateMysql + "\"");
			}
			return null;
		}
	}
}
