/*
 * Represents one issuer report indicator and links a flat list of them into a tree. The row
 * constructor reads the parent code and the report code. FindLinks then sets the shared Parent and
 * ListChilds fields by matching each Pid to another item's Id, and puts every item left over under
 * one synthetic root per report type. ToList walks a root back out into a depth-first flat list,
 * so FindLinks must run before ToList, since the tree exists only in those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	/// <summary>
	/// Показатель отчетности эмитента.
	/// Представляет собой узел иерархии с родителем и дочерними элементами
	/// </summary>
	public class Nomenclature : SheetData
	{
		#region Свойства
		
		/// <summary>
		/// Код номенклатуры
		/// </summary>
		public int? Id { get; private set; }

		/// <summary>
		/// Отчетность
		/// </summary>
		public int? ReportId { get; private set; }

		/// <summary>
		/// Код родительской номенклатуры
		/// </summary>
		public int? Pid { get; private set; }

		/// <summary>
		/// Порядок
		/// </summary>
		public int? Order { get; private set; }

		/// <summary>
		/// Префикс отчетности
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// Имя показателя
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Отчетность
		/// </summary>
		public EIssuerReport ReportType { get; private set; }
		#endregion Свойства

		/// <summary>
		/// Ссылка на родительский экземпляр
		/// </summary>
		public Nomenclature Parent = null;

		/// <summary>
		/// Ссылка на список дочерних экземпляров
		/// </summary>
		public List<Nomenclature> ListChilds = null;

		public Nomenclature(Dictionary<string, string> data)
		{
			Id = GetValueAsIntOrNull(ref data, "id");
			ReportId = GetValueAsIntOrNull(ref data, "report_id");
			Pid = GetValueAsIntOrNull(ref data, "pid");
			Order = GetValueAsIntOrNull(ref data, "order");
			Code = GetValueAsString(ref data, "code");
			Name = GetValueAsString(ref data, "name");

			// The report code becomes ReportType only when it names a defined EIssuerReport
			// member. Otherwise ReportType keeps the enum's default zero value, and FindLinks
			// groups such items under the root for that value.
			if (ReportId != null && Enum.IsDefined(typeof(EIssuerReport), ReportId))
				ReportType = (EIssuerReport)ReportId.Value;
		}

		/// <summary>
		/// Builds a node with no Pid, Code or Name. FindLinks calls it with id 0 and order 0 to
		/// make the root for one report type.
		/// </summary>
		public Nomenclature(int id, int order, EIssuerReport reportType)
		{
			Id = id;
			Order = order;
			ReportType = reportType;
		}

		/// <summary>
		/// Связывание номенклатур в иерархию; элементы без родителя группируются в узлы по типу отчетности
		/// </summary>
		/// <param name="listNomenclature"></param>
		/// <returns></returns>
		public static List<Nomenclature> FindLinks(List<Nomenclature> listNomenclature)
		{
			var nodes = new List<Nomenclature>();

			// Example: given A (Id 1, no Pid), B (Id 2, Pid 1) and C (Id 3, Pid 9, with no item
			// 9), B becomes A's child, while A and C go under the root for their report type. Each
			// lookup scans the whole list, so the work grows with the square of its size. Children
			// are appended to existing lists, so linking the same objects twice lists them twice.
			foreach (var nomenclature in listNomenclature)
			{
				if ((nomenclature.Pid != null) && (nomenclature.Pid > 0))
				{
					// If several items share the same Id, the first one in the list becomes the
					// parent.
					var fr = listNomenclature.FirstOrDefault(c => c.Id == nomenclature.Pid);
					if (fr != null)
					{
						nomenclature.Parent = fr;
						if (fr.ListChilds == null) fr.ListChilds = new List<Nomenclature>();
						fr.ListChilds.Add(nomenclature);
						continue;
					}
				}
				// Only items whose parent was not found reach this point. One root per distinct
				// ReportType is created the first time it is needed and reused after that.
				var node = nodes.FirstOrDefault(c => c.ReportType == nomenclature.ReportType);
				if (node == null)
				{
					node = new Nomenclature(0, 0, nomenclature.ReportType)
					{
						ListChilds = new List<Nomenclature>()
					};
					nodes.Add(node);
				}
				nomenclature.Parent = node;
				node.ListChilds.Add(nomenclature);
			}

			return nodes;
		}

		/// <summary>
		/// Преобразует иерархии связного списка родительских и дочерних элементов в "плоский" список объектов
		/// </summary>
		public void ToList(ref List<Nomenclature> list)
		{
			// Each node is added before its children, so the output is in pre-order. For example,
			// a root with children A and D, where A has child B, gives root, A, B, D. The caller
			// supplies the list, which must not be null.
			list.Add(this);
			if (ListChilds != null && ListChilds.Count > 0)
			{
				foreach (var child in ListChilds)
				{
					child.ToList(ref list);
				}
			}
		}

		public static string[] GetFieldsForRequest()
		{
			return new[] { "id", "report_id", "pid", "order", "code", "name" };
		}

		public static List<Nomenclature> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new Nomenclature(c)).ToList();
		}
	}
}
