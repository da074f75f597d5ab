using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST
{
	public sealed class Subregions : Main
	{
		public Subregions()
		{
			//Указываем родительский метод
			MethodParent = "subregions";
		}

		/// <summary>
		/// Загаловок метода Items
		/// </summary>
		public Response Items()
		{
			return MakeRequest("items");
		}
	}
}
