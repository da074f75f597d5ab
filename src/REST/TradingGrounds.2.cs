using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST
{
	public sealed class TradingGrounds : Main
	{
		public TradingGrounds()
		{
			//Указываем родительский метод
			MethodParent = "trading_grounds";
		}

		/// <summary>
		/// Получить список торговых площадок для которых есть котировки, проиндексированных по названию
		/// </summary>
		public Response SortByNameWithQuotes()
		{
			return MakeRequest("sort_by_name_with_quotes");
		}

		/// <summary>
		/// Список торговых площадок
		/// </summary>
		public Response GetTradingFloors()
		{
			return MakeRequest("global_only");
		}
	}
}
