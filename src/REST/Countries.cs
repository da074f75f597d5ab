namespace ZenteVex.REST
{
    public sealed class Countries : Includes.Main
    {
        public Countries()
        {
            MethodParent = "countries";
        }

        public Helpers.Response SortByName()
        {
            return MakeRequest("sort_by_name");
        }

    }
}
