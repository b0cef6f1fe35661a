/*
 * Appends timestamped lines to one log file and to the debug output, with all writes going through
 * a single lock. StartLog sets the file path and should come first: before it runs, Log writes
 * only to the debug output. The Exception overloads add the exception text to the message. The
 * Log2 variants look up the calling method's type and name on the stack. The Log2Box variants also
 * show an error box captioned with the product name. File errors in StartLog and Log are caught
 * and ignored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// The program's log file. Log writes a line; Log2 writes a line naming the calling method;
    /// Log2Box also shows the message to the user.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Guards logPath and makes each append run alone, so lines from different threads cannot
        /// interleave in the file.
        /// </summary>
        private static readonly object lockObject = new object();
        /// <summary>
        /// Stays null until StartLog runs. While it is null, lines go only to the debug output.
        /// </summary>
        private static string logPath;

        /// <summary>
        /// Starts the log at path with a title line. A log already larger than maxBytes is begun
        /// afresh.
        /// </summary>
        public static void StartLog(string title, string path, long maxBytes)
        {
            lock (lockObject)
            {
                // Set before the try, so later lines still target this path if creating the
                // directory or deleting the file fails.
                logPath = path;
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // Only a file strictly larger than maxBytes is deleted. With maxBytes 1000000,
                    // a 1200000-byte file is removed and the title starts a fresh one, while a
                    // file of exactly 1000000 bytes is kept and appended to.
                    if (File.Exists(path) && new FileInfo(path).Length > maxBytes)
                        File.Delete(path);
                }
                catch (Exception)
                {
                }
            }
            Log("Logger.StartLog", title);
        }

        public static void Log(string where, string message)
        {
            lock (lockObject)
            {
                // The timestamp is UTC, and every line ends in CRLF.
                string line = string.Format("{0:yyyy/MM/dd HH:mm:ss}: {1}: {2}\r\n", DateTime.UtcNow, where, message);
                Debug.Write(line);
                if (logPath == null)
                    return;
                try
                {
                    // If the append fails, the line is lost from the file but has already gone to
                    // the debug output.
                    File.AppendAllText(logPath, line);
                }
                catch (Exception)
                {
                }
            }
        }

        public static void Log(string where, Exception ex)
        {
            Log(where, ex.ToString());
        }

        public static void Log(string where, string message, Exception ex)
        {
            Log(where, message + "\r\n" + ex);
        }

        public static void Trace(string where, string message)
        {
            Log(where, message);
        }

        public static void Log2(string message)
        {
            Log(Caller(), message);
        }

        public static void Log2(Exception ex)
        {
            Log(Caller(), ex);
        }

        public static void Log2(string message, Exception ex)
        {
            Log(Caller(), message, ex);
        }

        public static void Log2(this Exception ex, string message = null)
        {
            Log(Caller(), message == null ? ex.ToString() : message + "\r\n" + ex);
        }

        public static void Log2Box(Exception ex)
        {
            Log2Box(ex.Message, ex);
        }

        public static void Log2Box(string message)
        {
            Log(Caller(), message);
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Log2Box(string message, Exception ex)
        {
            Log(Caller(), message, ex);
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Log2Box(this Exception ex, string message = null)
        {
            Log2Box(message ?? ex.Message, ex);
        }

        /// <summary>
        /// Type and name of the method that called into the Logger.
        /// </summary>
        private static string Caller()
        {
            // Frame 0 is Caller itself, so the search starts at 1 and passes over every Logger
            // frame (Log2, Log2Box, the overloads) to the first outside method. It returns only
            // the method name when there is no declaring type, and "" when the whole stack belongs
            // to Logger.
            StackTrace trace = new StackTrace();
            for (int i = 1; i < trace.FrameCount; i++)
            {
                System.Reflection.MethodBase method = trace.GetFrame(i).GetMethod();
                if (method != null && method.DeclaringType != typeof(Logger))
                    return (method.DeclaringType == null ? "" : method.DeclaringType.Name + ".") + method.Name;
            }
            return "";
        }
    }
}
