/*
 * Appends a formatted exception report to a named file in the licensing log folder and hands back
 * the full path it wrote to.
 */
namespace Pritatro.Licensing.Util
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// This class holds the responsability to log an exception
    /// </summary>
    public static class LicensingLog
    {
        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="applicationLogFile">The application log file.</param>
        /// <param name="ex">The ex.</param>
        /// <param name="filePath">The file path.</param>
        public static void WriteLog(String applicationLogFile, Exception ex, out string filePath)
        {
            StringBuilder builder = new StringBuilder();

            // The header uses local time in month/day/year 24-hour form. Only the first inner
            // exception is written; deeper ones are dropped.
            builder.AppendLine(String.Format("------------------ {0} ------------------", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")));
            builder.AppendLine("Exception :" + ex.Message);
            builder.AppendLine("Source    :" + ex.Source);
            builder.AppendLine("Stack     :" + ex.StackTrace);

            if (null != ex.InnerException)
            {
                builder.AppendLine(" Inner");
                builder.AppendLine(" Exception :" + ex.InnerException.Message);
                builder.AppendLine(" Source    :" + ex.InnerException.Source);
                builder.AppendLine(" Stack     :" + ex.InnerException.StackTrace);
            }
            builder.AppendLine();

            // LogPath already ends with a backslash, so the name is appended directly. Reading
            // LogPath first runs the LicensingPaths static constructor, which creates the folder.
            filePath = LicensingPaths.LogPath + applicationLogFile;
            // Append mode creates the file when it is missing and otherwise adds to its end; the
            // blank line above separates entries.
            using (StreamWriter w = new StreamWriter(filePath, true))
            {
                w.Write(builder.ToString());
            }
        }
    }
}
