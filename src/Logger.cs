/*
 * The add-in's log: one text file in the user's local application data folder, to which every
 * entry is appended as "time level [group] message". The two counts of an entry are blank lines
 * written before and after it, to set runs of entries apart. Logging never throws: a failed write
 * is dropped. It touches neither settings nor translations, which log through it while they load.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ZenteVex
{
    [ComVisible(true)]
    public class Logger : MarshalByRefObject
    {
        private static readonly object _lock = new object();

        public static Logger Instance { get; } = new Logger();

        /// <summary>
        /// Папка с логами
        /// </summary>
        public static string LogDirectory { get; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZenteVex", "Logs");

        /// <summary>
        /// Файл лога
        /// </summary>
        public static string LogFilePath { get; } = Path.Combine(LogDirectory, "ZenteVex.log");

        public static void LogDebug(string message, string group = "", int linesBefore = 0, int appearLines = 0)
        {
            Instance.Write("DEBUG", message, group, linesBefore, appearLines);
        }

        public static void LogError(string message, string group = "", int linesBefore = 0, int appearLines = 0)
        {
            Instance.Write("ERROR", message, group, linesBefore, appearLines);
        }

        public void Trace(string message, string group = "", int linesBefore = 0, int appearLines = 0)
        {
            Write("TRACE", message, group, linesBefore, appearLines);
        }

        public void Debug(string message, string group = "", int linesBefore = 0, int appearLines = 0)
        {
            Write("DEBUG", message, group, linesBefore, appearLines);
        }

        public void Info(string message, string group = "", int linesBefore = 0, int appearLines = 0)
        {
            Write("INFO", message, group, linesBefore, appearLines);
        }

        public void Warning(string message, string group = "", int linesBefore = 0, int appearLines = 0)
        {
            Write("WARN", message, group, linesBefore, appearLines);
        }

        public void Error(string message, string group = "", int linesBefore = 0, int appearLines = 0)
        {
            Write("ERROR", message, group, linesBefore, appearLines);
        }

        private void Write(string level, string message, string group, int linesBefore, int linesAfter)
        {
            var entry = new StringBuilder();
            for (var i = 0; i < linesBefore; i++)
                entry.AppendLine();
            entry.AppendLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} [{group}] {message}");
            for (var i = 0; i < linesAfter; i++)
                entry.AppendLine();

            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(LogFilePath, entry.ToString(), Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                // Лог не должен ломать работу add-in
            }
        }
    }
}
