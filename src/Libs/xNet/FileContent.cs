/*
 * A request body read from a file on disk. The file is only opened when the request is sent,
 * with sharing that lets another writer (a logger, say) keep it open, and exactly as many bytes
 * are sent as the file held when the length was taken, so the body always matches the
 * Content-Length already sent.
 */
using System;
using System.IO;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет тело запроса в виде данных из файла.
    /// </summary>
    public class FileContent : HttpContent
    {
        #region Fields (private)

        private readonly string _path;
        private readonly int _bufferSize;
        private long _length = -1;

        #endregion


        #region Constructors (public)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="FileContent"/>.
        /// </summary>
        /// <param name="pathToContent">Путь к файлу, который станет телом запроса.</param>
        /// <param name="bufferSize">Размер буфера в байтах для потока.</param>
        /// <exception cref="ArgumentNullException">Значение параметра <paramref name="pathToContent"/> равно null.</exception>
        /// <exception cref="ArgumentException">Значение параметра <paramref name="pathToContent"/> является пустой строкой.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Значение параметра <paramref name="bufferSize"/> меньше 1.</exception>
        public FileContent(string pathToContent, int bufferSize = 32768)
        {
            if (pathToContent == null)
                throw new ArgumentNullException("pathToContent");

            if (pathToContent.Length == 0)
                throw new ArgumentException("Путь к файлу не задан.", "pathToContent");

            if (bufferSize < 1)
                throw new ArgumentOutOfRangeException("bufferSize");

            _path = pathToContent;
            _bufferSize = bufferSize;

            ContentType = "application/octet-stream";
        }

        #endregion


        #region Methods (internal)

        /// <summary>
        /// Подсчитывает и возвращает длину тела запроса в байтах.
        /// </summary>
        /// <returns>Длина файла в байтах на момент вызова.</returns>
        /// <exception cref="FileNotFoundException">Файл не найден.</exception>
        internal override long CalculateContentLength()
        {
            _length = new FileInfo(_path).Length;
            return _length;
        }

        /// <summary>
        /// Записывает данные файла в поток.
        /// </summary>
        /// <param name="stream">Поток, куда будут записаны данные тела запроса.</param>
        /// <exception cref="IOException">Файл не удалось прочитать или он стал короче, чем при подсчёте длины.</exception>
        internal override void WriteTo(Stream stream)
        {
            if (_length < 0)
                CalculateContentLength();

            using (var fileStream = new FileStream(_path, FileMode.Open, FileAccess.Read,
                FileShare.ReadWrite | FileShare.Delete, _bufferSize))
            {
                var buffer = new byte[_bufferSize];
                long remaining = _length;

                while (remaining > 0)
                {
                    int read = fileStream.Read(buffer, 0, (int)Math.Min(buffer.Length, remaining));

                    if (read == 0)
                        throw new IOException("Файл \"" + _path + "\" стал короче во время отправки.");

                    stream.Write(buffer, 0, read);
                    remaining -= read;
                }
            }
        }

        #endregion
    }
}
