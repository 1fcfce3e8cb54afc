namespace Garlevik
{

    public class Log
    {
        /// <summary>
        /// The tick count gives each default instance its own file name.
        /// </summary>
        string _logFilename = "log_" + System.DateTime.Now.Ticks.ToString();
        string _path = string.Empty;

        public Log()
        {
            _path = System.IO.Path.Combine(System.Environment.CurrentDirectory, _logFilename);
        }

        public Log(string filename)
        {
            _logFilename = filename;
            _path = System.IO.Path.Combine(System.Environment.CurrentDirectory, _logFilename);
        }

        public Log(string path, string filename) : this(filename)
        {
            // Overrides the combined path, so writes go to path itself.
            _path = path;
        }

        public void WriteLog(string str)
        {
            // Append mode creates the file if it is absent, and the file is reopened and closed on
            // each call.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(_path, true);
            writer.WriteLine(str);
            writer.Flush();

            writer.Close();
        }
    }

}
