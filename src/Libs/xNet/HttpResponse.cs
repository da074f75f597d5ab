/*
 * The reply to an HTTP request. HttpRequest reads the whole message before it hands the reply
 * over, so the status, the cookie jar and the body (already unpacked from gzip or deflate) are
 * all here: ToString decodes the body with the charset the server named (UTF-8 when it named
 * none), ToFile saves the bytes as they are, and None has nothing left to discard.
 */
using System;
using System.IO;
using System.Text;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет класс, предназначенный для загрузки ответа от HTTP-сервера.
    /// </summary>
    public class HttpResponse
    {
        #region Fields (private)

        private readonly byte[] _body;
        private readonly Encoding _characterSet;

        #endregion


        #region Properties (public)

        /// <summary>
        /// Возвращает код состояния ответа.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }

        /// <summary>
        /// Возвращает куки, образовавшиеся в результате запроса, или установленные в <see cref="HttpRequest"/>.
        /// </summary>
        /// <remarks>Если куки были установлены в <see cref="HttpRequest"/>, то это тот же объект, дополненный куками из ответа.</remarks>
        public CookieDictionary Cookies { get; private set; }

        #endregion


        #region Constructors (internal)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HttpResponse"/> полностью загруженным ответом.
        /// </summary>
        /// <param name="statusCode">Код состояния ответа.</param>
        /// <param name="cookies">Куки после обработки заголовков Set-Cookie ответа.</param>
        /// <param name="body">Распакованное тело ответа.</param>
        /// <param name="characterSet">Кодировка тела ответа.</param>
        internal HttpResponse(HttpStatusCode statusCode, CookieDictionary cookies, byte[] body, Encoding characterSet)
        {
            StatusCode = statusCode;
            Cookies = cookies;
            _body = body ?? new byte[0];
            _characterSet = characterSet ?? Encoding.UTF8;
        }

        #endregion


        #region Methods (public)

        /// <summary>
        /// Возвращает тело ответа в виде строки.
        /// </summary>
        /// <returns>Тело ответа, декодированное в кодировке ответа; пустая строка, если тела нет.</returns>
        public override string ToString()
        {
            if (_body.Length == 0)
                return string.Empty;

            // A byte order mark of the body's own encoding is not part of the text.
            byte[] preamble = _characterSet.GetPreamble();
            int offset = 0;

            if (preamble.Length > 0 && _body.Length >= preamble.Length)
            {
                offset = preamble.Length;

                for (int i = 0; i < preamble.Length; i++)
                {
                    if (_body[i] != preamble[i])
                    {
                        offset = 0;
                        break;
                    }
                }
            }

            return _characterSet.GetString(_body, offset, _body.Length - offset);
        }

        /// <summary>
        /// Пропускает тело сообщения. Ответ уже загружен полностью, поэтому метод ничего не читает.
        /// </summary>
        /// <returns>Этот же ответ.</returns>
        public HttpResponse None()
        {
            return this;
        }

        /// <summary>
        /// Сохраняет тело ответа в файл. Если файл уже существует, он будет перезаписан.
        /// </summary>
        /// <param name="path">Путь к файлу, в котором будет сохранено тело сообщения.</param>
        /// <returns>Этот же ответ.</returns>
        /// <exception cref="ArgumentNullException">Значение параметра <paramref name="path"/> равно null.</exception>
        /// <exception cref="ArgumentException">Значение параметра <paramref name="path"/> является пустой строкой.</exception>
        /// <exception cref="IOException">Не удалось записать файл.</exception>
        public HttpResponse ToFile(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            if (path.Length == 0)
                throw new ArgumentException("Путь к файлу не задан.", "path");

            File.WriteAllBytes(path, _body);

            return this;
        }

        #endregion
    }
}
