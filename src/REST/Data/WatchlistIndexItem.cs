/*
 * Turns one row of a server reply, given as a dictionary from column name to text, into a
 * read-only index watchlist entry. Each column is converted by a typed reader inherited from
 * SheetData. Parse maps a whole reply to a list of entries, one per row and in row order.
 * Subregion and country names are not read from the row. The constructor leaves them null, and
 * only UpdateSubregionName and UpdateCountryName fill them in afterwards, so code that shows those
 * names must call the Update methods first.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	/// <summary>
	/// Настройки watchlist[индексы]
	/// </summary>
	public class WatchlistIndexItem : SheetData
	{
		#region Поля

		/// <summary>
		/// Идентификатор
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Идентификатор пользователя
		/// </summary>
		public int? User { get; private set; }

		/// <summary>
		/// Идентификатор индекса
		/// </summary>
		public int? IndexId { get; private set; }

		/// <summary>
		/// Название
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Группа
		/// </summary>
		public string GroupName { get; private set; }

		/// <summary>
		/// Количество
		/// </summary>
		public double? Quantity { get; private set; }

		/// <summary>
		/// Субрегион
		/// </summary>
		public int? SubregionId { get; private set; }

		/// <summary>
		/// Страновой регион
		/// </summary>
		public int? CountryId { get; private set; }

		/// <summary>
		/// Типы
		/// </summary>
		public int? CategoryId { get; private set; }

		/// <summary>
		/// Категория типов
		/// </summary>
		public string IndexCategoryName { get; private set; }

		/// <summary>
		/// Идентификатор типа
		/// </summary>
		public int? Group2Id { get; private set; }

		/// <summary>
		/// Группа типов
		/// </summary>
		public string IndexGroup2Name { get; private set; }

		/// <summary>
		/// Идентификатор категории
		/// </summary>
		public int? GroupId { get; private set; }

		/// <summary>
		/// Категория
		/// </summary>
		public string IndexGroupName { get; private set; }

		/// <summary>
		/// Полная дата обновления
		/// </summary>
		public string ActualDate { get; private set; }

		/// <summary>
		/// Полное время обновления
		/// </summary>
		public string ActualDateTime { get; private set; }

		/// <summary>
		/// Предыдущая дата
		/// </summary>
		public string PrevDate { get; private set; }

		/// <summary>
		/// Актуальное значение
		/// </summary>
		public double? ActualValue { get; private set; }

		/// <summary>
		/// Предыдущее значение
		/// </summary>
		public double? PrevValue { get; private set; }

		/// <summary>
		/// Идентификатор базы показателей
		/// </summary>
		public int? MeasureId { get; private set; }

		/// <summary>
		/// База показателей
		/// </summary>
		public string MeasureName { get; private set; }

		/// <summary>
		/// Частота
		/// </summary>
		public int? PeriodicityId { get; private set; }

		/// <summary>
		/// Частота
		/// </summary>
		public string PeriodicityName { get; private set; }

		/// <summary>
		/// Идентификатор провайдера
		/// </summary>
		public int? ProviderId { get; private set; }

		/// <summary>
		/// Провайдер
		/// </summary>
		public string ProviderName { get; private set; }

		/// <summary>
		/// Точность
		/// </summary>
		public int? IndPrecision { get; private set; }

		/// <summary>
		/// Ссылка
		/// </summary>
		public string CbLink { get; private set; }

		/// <summary>
		/// Субрегион
		/// </summary>
		public string SubregionName { get; private set; }

		/// <summary>
		/// Страновой регион
		/// </summary>
		public string CountryName { get; private set; }

		#endregion // Поля

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="data">Словарь первой строки настроек Watchlist[индексы]</param>
		public WatchlistIndexItem(Dictionary<string, string> data)
		{
			// Id is the only field read with the non-nullable int reader; every other numeric
			// field goes into a nullable property through an OrNull reader. The dictionary is
			// passed by ref to every reader, so a reader may replace the constructor's reference,
			// and later reads then use the replaced one.
			Id = GetValueAsInt(ref data, "id");
			User = GetValueAsIntOrNull(ref data, "user");
			IndexId = GetValueAsIntOrNull(ref data, "index_id");
			// Text columns such as name and group_name are stored as the string reader returns
			// them, with no trimming or lookup in this type.
			Name = GetValueAsString(ref data, "name");
			GroupName = GetValueAsString(ref data, "group_name");
			Quantity = GetValueAsDoubleOrNull(ref data, "quantity");
			// Only the subregion and country ids come from the row; SubregionName and CountryName
			// stay null until their Update methods are called.
			SubregionId = GetValueAsIntOrNull(ref data, "subregion_id");
			CountryId = GetValueAsIntOrNull(ref data, "country_id");
			// The category, group2 and group ids each have a name column read from the same row,
			// so for these three the id and the name arrive together, unlike subregion and
			// country.
			CategoryId = GetValueAsIntOrNull(ref data, "category_id");
			IndexCategoryName = GetValueAsString(ref data, "index_category_name");
			Group2Id = GetValueAsIntOrNull(ref data, "group2_id");
			IndexGroup2Name = GetValueAsString(ref data, "index_group2_name");
			GroupId = GetValueAsIntOrNull(ref data, "group_id");
			IndexGroupName = GetValueAsString (ref data, "index_group_name");
			// The three date columns go through the date-string reader and stay strings; no
			// DateTime is kept, so any date arithmetic has to parse them again.
			ActualDate = GetValueAsDateString(ref data, "actual_date");
			ActualDateTime = GetValueAsDateString(ref data, "actual_date_time");
			PrevDate = GetValueAsDateString(ref data, "prev_date");
			// ActualValue and PrevValue are separate nullable doubles, and either can be null
			// while the other is set; nothing here computes a change between them.
			ActualValue = GetValueAsDoubleOrNull(ref data, "actual_value");
			PrevValue = GetValueAsDoubleOrNull(ref data, "prev_value");
			MeasureId = GetValueAsIntOrNull(ref data, "measure_id");
			MeasureName = GetValueAsString(ref data, "measure_name");
			PeriodicityId = GetValueAsIntOrNull(ref data, "periodicity_id");
			PeriodicityName = GetValueAsString(ref data, "periodicity_name");
			ProviderId = GetValueAsIntOrNull(ref data, "provider_id");
			ProviderName = GetValueAsString(ref data, "provider_name");
			// IndPrecision is only stored; the constructor doesn't round ActualValue or PrevValue
			// with it.
			IndPrecision = GetValueAsIntOrNull(ref data, "ind_precision");
			CbLink = GetValueAsString(ref data, "cb_link");
		}

		/// <summary>
		/// Обновить название субрегиона
		/// </summary>
		/// <param name="name">Название</param>
		public void UpdateSubregionName(string name)
		{
			// Overwrites any earlier name, and a null argument clears it; SubregionId is not
			// changed.
			SubregionName = name;
		}

		/// <summary>
		/// Обновить название странового региона
		/// </summary>
		/// <param name="name">Название</param>
		public void UpdateCountryName(string name)
		{
			// Works like UpdateSubregionName and leaves CountryId as read from the row.
			CountryName = name;
		}

		#region Методы

		/// <summary>
		/// Поля для запроса
		/// </summary>
		/// <returns>Коллекцию строк</returns>
		public static string[] GetFieldsForRequest()
		{
			// Builds a new one-element array on every call, so a caller can change the result
			// without affecting later calls.
			return new [] {

				"0"

			};
		}

		/// <summary>
		/// Парсинг
		/// </summary>
		/// <param name="data">Ответ сервера</param>
		/// <returns>Коллекцию инструментов</returns>
		public static List<WatchlistIndexItem> Parse(List<Dictionary<string, string>> data)
		{
			// A null reply gives null rather than an empty list, so callers must test for null; an
			// empty list of rows gives an empty list.
			if (data == null)
			{
				return null;
			}
			
			// ToList runs every constructor at once, so a row that makes a reader throw fails the
			// whole Parse call and no partial list comes back.
			return data.Select(c => new WatchlistIndexItem(c)).ToList ();
		}

		#endregion // Методы

	}

}
