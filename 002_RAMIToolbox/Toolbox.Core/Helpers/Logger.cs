using System;
using System.Diagnostics;

namespace Toolbox.Core.Helpers
{
    /// <summary>
    /// Classic logger of an add-in. Every message goes to the trace listeners; with the flag set it
    /// is also written to the console.
    /// </summary>
    public class Logger
    {
        public void Debug(string message)
        {
            Debug(message, false);
        }

        public void Debug(string message, bool toConsole)
        {
            Write("DEBUG", message, toConsole);
        }

        public void Info(string message)
        {
            Info(message, false);
        }

        public void Info(string message, bool toConsole)
        {
            Write("INFO", message, toConsole);
        }

        public void Error(string message)
        {
            Error(message, false);
        }

        public void Error(string message, bool toConsole)
        {
            Write("ERROR", message, toConsole);
        }

        private static void Write(string level, string message, bool toConsole)
        {
            // e.g. "2024-01-31 12:00:00 INFO >>> Addin.EA_MenuClick Menu: About"
            var line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + message;
            Trace.WriteLine(line);
            if (toConsole)
            {
                Console.WriteLine(line);
            }
        }
    }
}
