/*
 * Reply envelope carrying the associative response part; pass it as MakeRequest's type argument to
 * get that part.
 */
using System;
using System.Runtime.InteropServices;
using ZenteVex.REST.Helpers.ResponseParts;


namespace ZenteVex.REST.Helpers
{
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ResponseAssoc : ResponseBase<ResponseParts.ResponseAssoc>, IResponse
    {
    }
}
