/*
 * Downloads by full URL through the inherited RequestByUrl, either returning the result as a
 * string or writing it to a file. The group name is empty, and neither method goes through
 * MakeRequest.
 */
namespace ZenteVex.REST.Includes
{
    /// <summary>
    /// Вспомогательные методы для загрузки по URL.
    /// </summary>
    public sealed class Helper : Main
    {
        /// <summary>
        /// Имя группы методов в URL
        /// </summary>
        protected override string MethodParent
        {
            get
            {
                return "";
            }
        }

        public string Download(string url)
        {
            var doc = RequestByUrl(url, false, null, null, null, null);
            return doc != null ? doc.ToString() : null;
        }

        public void DownloadToFile(string url, string path)
        {
            var doc = RequestByUrl(url, false, null, null, null, null);
            // Nothing is written when no document comes back, so any existing file at path is left
            // as it was.
            if (doc != null)
            {
                doc.ToFile(path);              
            }
        }
    }
}
