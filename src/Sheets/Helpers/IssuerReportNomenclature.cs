/*
 * A node in a tree of issuer report lines, holding an id, parent id, order, code, name and report
 * type, with links to its parent and children. ToList flattens a subtree depth first.
 */
using System.Collections.Generic;

namespace ZenteVex.Sheets.Helpers
{
    public sealed class IssuerReportNomenclature
    {
        public int id;
        public int pid;
        public int order;
        public string code;
        public string name;
        public EIssuerReport reportType;

        public IssuerReportNomenclature parent;
        public List<IssuerReportNomenclature> childs;

        /// <summary>
        /// The constructor does not add this node to the parent's childs list, so callers must link
        /// both sides.
        /// </summary>
        public IssuerReportNomenclature(int Id, int Order, EIssuerReport ReportType, string Code = null, string Name = null, int Pid = 0, IssuerReportNomenclature Parent = null)
        {
            id = Id;
            order = Order;
            reportType = ReportType;
            code = Code;
            name = Name;
            pid = Pid;
            parent = Parent;
            childs = new List<IssuerReportNomenclature>();
        }

        public void ToList(ref List<IssuerReportNomenclature> list)
        {
            // Each node is added before its children. For example, a root with children A and B,
            // where A has a child A1, gives root, A, A1, B.
            list.Add(this);
            if (childs != null && childs.Count > 0)
            {
                foreach (var child in childs)
                {
                    child.ToList(ref list);
                }
            }
        }

    }
}
