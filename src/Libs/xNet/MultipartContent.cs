/*
 * A multipart/form-data request body. Each added part gets a Content-Disposition header with the
 * form field name and, when given, a file name, plus the part's own Content-Type, and the parts
 * are separated by a random boundary. The class is enumerable, so parts can be given in a
 * collection initializer: { {content, "name", "file.ext"} }.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет тело запроса в виде составного содержимого (multipart/form-data).
    /// </summary>
    public class MultipartContent : HttpContent, IEnumerable<HttpContent>
    {
        #region Nested types (private)

        private sealed class Element
        {
            public string Name;
            public string FileName;
            public HttpContent Content;
        }

        #endregion


        #region Fields (private)

        private readonly string _boundary;
        private readonly List<Element> _elements = new List<Element>();

        #endregion


        #region Constructors (public)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="MultipartContent"/> со случайной границей.
        /// </summary>
        public MultipartContent()
        {
            _boundary = "----------------" + Guid.NewGuid().ToString("N");
            ContentType = "multipart/form-data; boundary=" + _boundary;
        }

        #endregion


        #region Methods (public)

        /// <summary>
        /// Добавляет новый элемент составного тела запроса.
        /// </summary>
        /// <param name="content">Значение элемента.</param>
        /// <param name="name">Имя элемента (поля формы).</param>
        /// <param name="fileName">Имя файла элемента.</param>
        /// <exception cref="ArgumentNullException">Значение параметра <paramref name="content"/>, <paramref name="name"/> или <paramref name="fileName"/> равно null.</exception>
        /// <exception cref="ArgumentException">Значение параметра <paramref name="name"/> является пустой строкой.</exception>
        public void Add(HttpContent content, string name, string fileName)
        {
            if (content == null)
                throw new ArgumentNullException("content");

            if (name == null)
                throw new ArgumentNullException("name");

            if (name.Length == 0)
                throw new ArgumentException("Имя элемента не задано.", "name");

            if (fileName == null)
                throw new ArgumentNullException("fileName");

            _elements.Add(new Element { Name = name, FileName = fileName, Content = content });
        }

        /// <summary>
        /// Возвращает перечислитель элементов составного тела запроса.
        /// </summary>
        /// <returns>Перечислитель значений элементов.</returns>
        public IEnumerator<HttpContent> GetEnumerator()
        {
            foreach (Element element in _elements)
                yield return element.Content;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion


        #region Methods (internal)

        /// <summary>
        /// Подсчитывает и возвращает длину тела запроса в байтах.
        /// </summary>
        /// <returns>Длина тела запроса в байтах.</returns>
        internal override long CalculateContentLength()
        {
            long length = 0;

            foreach (Element element in _elements)
            {
                length += GetElementHeader(element).Length;
                length += element.Content.CalculateContentLength();
                length += 2; // CRLF after the part's data.
            }

            length += GetClosingBoundary().Length;

            return length;
        }

        /// <summary>
        /// Записывает данные тела запроса в поток.
        /// </summary>
        /// <param name="stream">Поток, куда будут записаны данные тела запроса.</param>
        internal override void WriteTo(Stream stream)
        {
            byte[] newLine = { 13, 10 };

            foreach (Element element in _elements)
            {
                byte[] header = GetElementHeader(element);

                stream.Write(header, 0, header.Length);
                element.Content.WriteTo(stream);
                stream.Write(newLine, 0, newLine.Length);
            }

            byte[] closing = GetClosingBoundary();
            stream.Write(closing, 0, closing.Length);
        }

        #endregion


        #region Methods (private)

        private byte[] GetElementHeader(Element element)
        {
            var header = new StringBuilder();

            header.Append("--").Append(_boundary).Append("\r\n");
            header.Append("Content-Disposition: form-data; name=\"").Append(Quote(element.Name)).Append('"');

            if (element.FileName.Length > 0)
                header.Append("; filename=\"").Append(Quote(element.FileName)).Append('"');

            header.Append("\r\n");

            if (!string.IsNullOrEmpty(element.Content.ContentType))
                header.Append("Content-Type: ").Append(element.Content.ContentType).Append("\r\n");

            header.Append("\r\n");

            return Encoding.UTF8.GetBytes(header.ToString());
        }

        private byte[] GetClosingBoundary()
        {
            return Encoding.ASCII.GetBytes("--" + _boundary + "--\r\n");
        }

        private static string Quote(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", " ").Replace("\n", " ");
        }

        #endregion
    }
}
