using System;
using System.IO;

namespace MyKad_Reading
{
    /// <summary>
    /// Append-only diagnostic log at {baseDir}\key_validation.log.
    ///
    /// Writes are best-effort — wrapped in try/catch so a disk-full / read-only
    /// log path can never break the scan flow.
    /// </summary>
    internal static class KeyValidationLog
    {
        /// <summary>
        /// One lock shared by every caller so concurrent appends from different threads don't
        /// interleave within a line.
        /// </summary>
        private static readonly object _lock = new object();

        // baseDir, not CWD: CWD can drift (shortcuts, task scheduler) and lose logs.
        private static readonly string LogPath = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            "key_validation.log");

        /// <summary>Write a single log entry. Never throws.</summary>
        public static void Write(string message)
        {
            try
            {
                // The lock sits inside the try so a failed append still releases it and is
                // swallowed.
                lock (_lock)
                {
                    File.AppendAllText(
                        LogPath,
                        string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff}] {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
            }
            catch
            {
                // Diagnostic logging is best-effort; never surface failures to the UI.
            }
        }

        public static void WriteException(string context, Exception ex)
        {
            Write(string.Format("{0}: {1} - {2}", context, ex.GetType().Name, ex.Message));
        }

        public static void WriteApDcState(string context)
        {
            try
            {
                // Unlike LogPath this resolves against the working directory, so the logged path
                // shows where the reader looks when cwd and base differ.
                string path = Path.Combine(Directory.GetCurrentDirectory(), "ap.dc");
                if (File.Exists(path))
                {
                    FileInfo fi = new FileInfo(path);
                    Write(string.Format("{0}: ap.dc exists at '{1}' ({2} bytes)", context, path, fi.Length));
                }
                else
                {
                    // Both directories are logged because a mismatch between them is the usual
                    // reason the file is missing.
                    Write(string.Format("{0}: ap.dc NOT found at '{1}' (cwd='{2}', base='{3}')",
                        context, path, Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.BaseDirectory));
                }
            }
            catch (Exception ex)
            {
                // Any failure probing the file is logged instead of thrown, keeping the
                // never-throws contract of Write.
                WriteException(context + " (WriteApDcState)", ex);
            }
        }
    }
}
