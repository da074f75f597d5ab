/*
 * Sends a caller-built body unchanged to the packaged/global/json endpoint under the bondcalc_udf
 * parent, with both dictionary arguments null.
 */
using System.Runtime.InteropServices;
using ZenteVex.REST.Helpers;

namespace ZenteVex.REST
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public sealed class PackageRequest : Includes.Main
	{
        public PackageRequest()
        {
            MethodParent = "bondcalc_udf";
        }

        public Response MakePackageRequest(string body)
        {
            return MakeRequest("packaged/global/json", null, null, body);
        }
    }
}
