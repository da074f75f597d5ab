/*
 * Reply envelope carrying the plain response part; MakeRequest without a type argument returns it.
 */
using System;
using System.Runtime.InteropServices;
using ZenteVex.REST.Helpers.ResponseParts;


namespace ZenteVex.REST.Helpers
{
	[Serializable]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
    public class Response : ResponseBase<ResponseParts.Response>, IResponse
	{
	}
}
