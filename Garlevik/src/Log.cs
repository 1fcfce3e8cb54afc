namespace Garlevik
{

    public class Log
    {
        string _logFilename = "log_" + System.DateTime.Now.Ticks.ToString();
        string _default_path = string.Empty;

        public Log()
        {
            _default_path = System.IO.Path.Combine(System.Environment.CurrentDirectory, _logFilename);
        }

        public Log(string filename)
        {
            _logFilename = filename;
            _default_path = System.IO.Path.Combine(System.Environment.CurrentDirectory, _logFilename);
        }

        public Log(string path, string filename) : this(filename)
        {
            // The path argument replaces the combined path whole, so filename is ignored here and
            // path must name the file itself.
            _default_path = path;
        }

        public void WriteLog(string str)
        {
            // Append mode creates the file if missing; each call reopens it.
            System.IO.StreamWriter sr = new System.IO.StreamWriter(_default_path, true);
            sr.WriteLine(str);
            sr.Flush();

            sr.Close();
        }
    }

}
