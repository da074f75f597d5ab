using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST
{
	public sealed class Watchlist : Main
	{
		public Watchlist()
		{
			//Указываем родительский метод
			MethodParent = "watchlist";
		}

		/// <summary>
		/// Загаловок метода sort_by_status
		/// </summary>
		public Response SortByStatus()
		{
			return MakeRequest("sort_by_status");
		}

		/// <summary>
		/// Загаловок метода StocksItems
		/// </summary>
		public Response StocksItems()
		{
			return MakeRequest("stocks_items");
		}

		/// <summary>
		/// Загаловок метода IndexItems
		/// </summary>
		public Response IndexItems()
		{
			return MakeRequest("indexes_items");
		}
	}
}
