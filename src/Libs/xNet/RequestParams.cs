/*
 * Name/value pairs for a request: sent as the query string of a GET or, in order, as the
 * application/x-www-form-urlencoded body of a POST. Names may repeat.
 */
using System.Collections.Generic;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет коллекцию строк, представляющих параметры запроса.
    /// </summary>
    public class RequestParams : List<KeyValuePair<string, string>>
    {
    }
}
