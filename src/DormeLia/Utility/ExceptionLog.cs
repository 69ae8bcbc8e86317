/*
 * Appends exception reports and plain text lines to a log file, by default Exception.log in the
 * user's Personal folder. One static lock guards both the path and every write, so the path cannot
 * change during a write and concurrent entries do not interleave. Each write opens the file in
 * append mode and closes it before the lock is released.
 */
using System;
using System.Reflection;

namespace DormeLia.Utility
{
    /// <summary>
    /// 例外のログを出力する。
    /// </summary>
    public static class ExceptionLog
    {
        static readonly Object _writeLogLock;

        static string _logFile;

        static ExceptionLog()
        {
            _writeLogLock = new Object();

            //ログファイル名の決定
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The path is joined with a backslash, and FilePath can replace it at any time.
            _logFile = string.Format("{0}\\Exception.log", folder);
        }

        /// <summary>
        /// ログファイルのパスを読み出す、書き込む。
        /// </summary>
        public static string FilePath
        {
            get
            {
                lock (_writeLogLock)
                {
                    return _logFile;
                }
            }
            set
            {
                lock (_writeLogLock)
                {
                    _logFile = value;
                }
            }
        }

        /// <summary>
        /// 例外情報を出力する。
        /// </summary>
        public static void Write(Exception ex, string fmt, params object[] prms)
        {
            // The title falls back to the raw fmt when there are no arguments or formatting fails.
            // A FormatException from a bad placeholder, or a NullReferenceException when prms is
            // passed as null, is swallowed so that the exception itself is still logged.
            var title = fmt;
            try
            {
                if (0 < prms.Length)
                {
                    title = string.Format(fmt, prms);
                }
            }
            catch (Exception)
            {
            }

            lock (_writeLogLock)
            {
                // Reading FilePath here re-enters the lock this thread already holds, which
                // Monitor allows. FileMode.Append creates the file if it is missing.
                using (var writer = new System.IO.StreamWriter(new System.IO.FileStream(FilePath, System.IO.FileMode.Append)))
                {
                    writer.WriteLine("========================");
                    writer.WriteLine("Exception {0:yyyy/MM/dd HH:mm:ss}", DateTime.Now);

                    // 投げられていない例外には TargetSite が無く、Asm は空になる
                    var site = ex.TargetSite;
                    var type = (site != null) ? site.ReflectedType : null;
                    var assembly = (type != null) ? type.Assembly : null;
                    var entry = Assembly.GetEntryAssembly();
                    writer.WriteLine("Asm:{0}", assembly);
                    writer.WriteLine("App:{0}", entry.ToString());

                    writer.WriteLine(title);
                    writer.WriteLine(ex.Message);
                    writer.WriteLine(ex.GetType().Name);
                    writer.WriteLine(ex.StackTrace);

                    // Walks the InnerException chain from outermost to innermost, writing each
                    // entry under its own divider.
                    for (var iex = ex.InnerException; iex != null; iex = iex.InnerException)
                    {
                        writer.WriteLine("....................");
                        writer.WriteLine("InnerException");
                        writer.WriteLine(iex.Message);
                        writer.WriteLine(iex.GetType().Name);
                        writer.WriteLine(iex.StackTrace);
                    }

                    writer.WriteLine("========================");
                }
            }
        }

        /// <summary>
        /// 文字列情報を出力する。
        /// </summary>
        public static void Write(string fmt, params object[] prms)
        {
            // Unlike the exception overload, formatting is not guarded here, so a bad format
            // string throws before anything is written.
            var line = string.Format(fmt, prms);

            lock (_writeLogLock)
            {
                using (var writer = new System.IO.StreamWriter(new System.IO.FileStream(FilePath, System.IO.FileMode.Append)))
                {
                    writer.WriteLine(line);
                }
            }
        }
    }
}
