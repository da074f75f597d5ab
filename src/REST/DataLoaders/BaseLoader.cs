/*
 * Gives the static loader classes three things: a fresh REST client of type T, the shared logger,
 * and the reply check every loader runs before reading Items. T must derive from Main and have a
 * parameterless constructor so that the REST property can build it.
 */
namespace ZenteVex.REST.DataLoaders
{
	/// <summary>
	/// Базовый класс загрузчика моделей из БД по параметрам
	/// </summary>
	/// <typeparam name="T">REST класс</typeparam>
	internal abstract class BaseLoader<T> where T : ZenteVex.REST.Includes.Main, new()
	{
		#region Поля и свойства

		/// <summary>
		/// Экземпляр подключения REST
		/// </summary>
		protected static T REST
		{
			get
			{
				// A new instance is built on every access, so each loader call gets its own client
				// and no client state carries over between calls.
				return new T();
			}
		}

		/// <summary>
		/// Свойство для быстрого доступа к методам записи логов
		/// </summary>
		protected static Logger Logger
		{
			get
			{
				return Logger.Instance;
			}
		}

		#endregion // Поля и свойства

		#region Статические методы

		/// <summary>
		/// Проверить ответа сервера
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Прошёл ответ от сервера или нет</returns>
		protected static bool CheckServerResponse(ZenteVex.REST.Helpers.Response response)
		{
			// A missing reply or a missing inner Response both fail, so callers read
			// response.Response.Items only after this returns true.
			if (response == null
			    || response.Response == null)
			{
				Logger.Warning("Ответ сервера = null");
				return false;
			}
			// Only error number 500100, which the log ties to too many requested fields, rejects
			// the reply; any other error value still returns true.
			if (response.Error != null
			    && response.Error.Number == 500100)
			{
				Logger.Info("Получили ошибку из-за превышения количества полей");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Проверить ответа сервера
		/// </summary>
		/// <param name="response">Данные диагностического сообщения от сервера</param>
		/// <returns>Прошёл ответ от сервера или нет</returns>
		protected static bool CheckServerResponse(ZenteVex.REST.Helpers.ResponseObj response)
		{
			// Same check for the ResponseObj reply type; changing one overload without the other
			// makes the two reply types pass different checks.
			if (response == null
			    || response.Response == null)
			{
				Logger.Warning("Ответ сервера = null");
				return false;
			}
			if (response.Error != null
			    && response.Error.Number == 500100)
			{
				Logger.Info("Получили ошибку из-за превышения количества полей");
				return false;
			}
			return true;
		}

		#endregion // Статические методы
	}
}
