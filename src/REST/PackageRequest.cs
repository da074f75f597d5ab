/*
 * Sends a caller-built combined request body to the "packaged" method of the "bondcalc_udf" group
 * and returns the Response. The body goes as the fourth argument with no URL parameters, and the
 * class is COM-visible with no generated class interface.
 */
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using System.Runtime.InteropServices;

namespace ZenteVex.REST
{
    /// <summary>
    /// Методы для комбинированных запросов.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class PackageRequest : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "bondcalc_udf";
            }
        }

        public Response MakePackageRequest(string body)
        {
            Response response = MakeRequest("packaged",null,null, body);
            return response;
        }
    }
}
