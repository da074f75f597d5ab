/*
 * CurvesList passes "curves_list" to the inherited MakeRequest and returns its ResponseObj;
 * MethodParent supplies "curves".
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;

namespace ZenteVex.REST
{
    public sealed class Curves : Main
    {
        protected override string MethodParent => "curves";

        public ResponseObj CurvesList()
        {
            return MakeRequest<ResponseObj>("curves_list");
        }
    }
}
