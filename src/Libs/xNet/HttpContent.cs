/*
 * Base of the request bodies. A body knows its media type and its length in bytes, and writes
 * itself to the connection's stream; HttpRequest sends the length as Content-Length before it
 * asks the body to write itself.
 */
using System.IO;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет тело запроса.
    /// </summary>
    public abstract class HttpContent
    {
        #region Properties (internal)

        /// <summary>
        /// MIME-тип содержимого.
        /// </summary>
        internal string ContentType { get; set; }

        #endregion


        #region Methods (internal)

        /// <summary>
        /// Подсчитывает и возвращает длину тела запроса в байтах.
        /// </summary>
        /// <returns>Длина тела запроса в байтах.</returns>
        internal abstract long CalculateContentLength();

        /// <summary>
        /// Записывает данные тела запроса в поток.
        /// </summary>
        /// <param name="stream">Поток, куда будут записаны данные тела запроса.</param>
        internal abstract void WriteTo(Stream stream);

        #endregion
    }
}
