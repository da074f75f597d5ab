/*
 * Requests the list of subregions, with no parameters, from the "items" method of the "subregions"
 * group through the inherited MakeRequest, and returns the Response unchanged.
 */
namespace ZenteVex.REST
{
    using Helpers;
    using Includes;
    /// <summary>
    /// Методы для работы с субрегионами.
    /// </summary>
    public sealed class Subregions : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "subregions";
            }
        }
        
        /// <summary>
        /// Метод выдаёт список субрегионов.
        /// </summary>
        /// <returns></returns>
        public Response Items()
        {
            Response response = MakeRequest("items");
            return response;
        }
    }
}
