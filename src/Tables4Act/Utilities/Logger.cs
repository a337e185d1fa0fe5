using System;
using System.IO;
using System.Windows.Forms;

namespace Tables4Act.Utilities
{
    /// <summary>
    /// Writes one line a message, with its time and LogLevel, to Tables4Act.log in the temp folder.
    /// The import's worker thread logs too, so writes are serialized.
    /// </summary>
    public class Logger
    {
        private static readonly Logger instance = new Logger();
        private readonly object sync = new object();

        public static Logger GetInstance
        {
            get { return instance; }
        }

        public string LogFile
        {
            get { return Path.Combine(Path.GetTempPath(), "Tables4Act.log"); }
        }

        public void Log(string msg)
        {
            Log(LogLevel.INFO, msg);
        }

        public void LogAndPromptError(string msg)
        {
            Log(LogLevel.ERROR, msg);
            MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Log(LogLevel level, string msg)
        {
            lock (sync)
            {
                File.AppendAllText(LogFile, DateTime.Now.ToString() + "\t" + level + "\t" + msg + Environment.NewLine);
            }
        }
    }
}
