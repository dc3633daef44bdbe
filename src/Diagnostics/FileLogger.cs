using System;
using System.IO;
using System.Management;

namespace Diagnostics
{
    /// <summary>
    /// Class to log data to the S4 Server log file. Before writing to the file, calling 
    /// method must make sure that the log file is present. 
    /// </summary>
    internal static class FileLogger
    {
        /// <summary>
        /// Write the message data to s4 server log file
        /// </summary>
        /// <param name="message">message to log</param>
        public static void WriteToLogFile(string message)
        {
            try
            {
                string logPath = System.Environment.ExpandEnvironmentVariables(@"%TEMP%\MAGNI");

                if (!String.IsNullOrEmpty(logPath))
                {
                    if (!logPath.EndsWith(@"\"))
                        logPath += @"\";

                    string folder = logPath + @"Logs";
                    if (Directory.Exists(folder))
                    {
                        string filePath = folder + @"\S4EA.log";
                        if (File.Exists(filePath))
                        {
                            StreamWriter sw = File.AppendText(filePath);
                            try
                            {
                                sw.WriteLine(System.DateTime.Now.ToString() + " - " + message);
                            }
                            finally
                            {
                                sw.Close();
                                sw.Dispose();
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}
