/*
 * Exposes one argument-free call to the sort_by_name endpoint under the countries parent.
 */
namespace ZenteVex.REST
{
    public sealed class Countries : Includes.Main
    {
        protected override string MethodParent => "countries";

        public Helpers.Response SortByName()
        {
            return MakeRequest("sort_by_name");
        }

    }
}
