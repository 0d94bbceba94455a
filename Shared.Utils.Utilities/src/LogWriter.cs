/*
 * Queues log entries for one background consumer that appends them to files, so callers don't wait
 * on the append itself. The static constructor starts StartLogging on a task that drains a single
 * process-wide BlockingCollection in the order entries were added. Every LogWriter instance shares
 * that queue. LogEntry validates the path, creates the directory under a lock, makes sure the file
 * exists, trims it through LogUtilities, and then queues an optional header plus the text. A null
 * return means the entry was queued, not that it reached disk.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Shared.Utils.Interfaces;

namespace Shared.Utils.Utilities
{
    public class LogWriter : ILogger
    {
        /// <summary>
        /// Guards only directory creation; the file checks, trimming and queueing below run outside
        /// it.
        /// </summary>
        private static readonly object writeLogLocker = new object();
        /// <summary>
        /// hh is the 12-hour clock, so the tt AM/PM designator is what tells morning from evening
        /// apart.
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-dd hh:mm:ss.fff tt";
        private readonly string FilePath;
        public int LogSizeMb { get; }
        /// <summary>
        /// Unbounded, so Add does not block. Entries from all instances share this queue and are
        /// written in the order they were added.
        /// </summary>
        private static BlockingCollection<LogMessage> logMessages = new BlockingCollection<LogMessage>();

        /// <summary>
        /// filePath is the target for the path-less LogEntry and LogException overloads; logSizeMb
        /// is the trim limit passed to CheckLogSizeAndResize for every entry.
        /// </summary>
        public LogWriter(string filePath, int logSizeMb)
        {
            FilePath = filePath;
            LogSizeMb = logSizeMb;
        }

        public string LogEntry(string log)
        {
            return this.LogEntry(this.FilePath, log);
        }

        /// <summary>
        /// Runs once before the type is first used, so the consumer task exists before any entry
        /// can be queued.
        /// </summary>
        static LogWriter()
        {
            Task.Factory.StartNew(() =>
            {
                StartLogging();
            });
        }

        /// <summary>
        /// A single consumer appends entries one at a time, so writes to the same file never
        /// overlap.
        /// </summary>
        private static void StartLogging()
        {
            // Blocks until an item arrives. An exception from File.AppendAllText drops that entry
            // and the loop goes on with the next one.
            foreach (var logMessage in logMessages.GetConsumingEnumerable())
            {
                try
                {
                    File.AppendAllText(logMessage.Filepath, logMessage.Text);
                }
                catch
                {

                }
            }
        }

        public string LogEntry(string filePath, string log)
        {
            return this.LogEntry(filePath, log, true);
        }
        /// <summary>
        /// Returns null once the entry is queued, or a message naming the failing step; exceptions
        /// are caught and returned as text. With logInfo true, the text is prefixed by a newline,
        /// "@@ Log entry:", "INFORMATION" and a "Date:" line in DATETIME_FORMAT, each on its own
        /// line.
        /// </summary>
        public string LogEntry(string filePath, string log, bool logInfo)
        {

            string message = null;
            try
            {
                string directoryName = null;
                try
                {
                    directoryName = Path.GetDirectoryName(filePath);
                    // Validation only; a bare file name has an empty directory part and returns an
                    // "Invalid Path Exception" message.
                    Path.GetFullPath(directoryName);
                }
                catch (System.Security.SecurityException securityException)
                {
                    message = "Access Deny Exception: " + securityException.Message;
                    return message;
                }
                catch (Exception pathException)
                {
                    message = "Invalid Path Exception: " + pathException.Message;
                    return message;
                }


                lock (writeLogLocker)
                {


                    if (!Directory.Exists(directoryName))
                    {

                        try
                        {
                            // Creates the missing directory chain with the nearest existing
                            // ancestor's access rules. If no ancestor exists, nothing is created,
                            // the File.Open below fails silently, and the call returns the "File
                            // not exists" message.
                            DirectoryInfo parent = Directory.GetParent(directoryName);

                            while (parent != null && !parent.Exists)
                            {
                                parent = parent.Parent;
                            }

                            if ((parent != null) && parent.Exists)
                            {
                                DirectorySecurity parentAccessControl = parent.GetAccessControl();
                                Directory.CreateDirectory(directoryName, parentAccessControl);
                            }
                        }
                        catch (UnauthorizedAccessException unauthorizedAccessException)
                        {
                            message = "Unauthorized Access Exception: " + unauthorizedAccessException.Message;
                            return message;
                        }
                        catch (Exception directoryException)
                        {
                            message = "Create Directory Exception: " + directoryException.Message;
                            return message;
                        }
                    }
                }


                // The "Log created" line is only queued here, so the file may not exist yet. The
                // synchronous File.Open below makes the file exist for the size check and the
                // existence test.
                if (!File.Exists(filePath))
                {
                    try
                    {
                        LogMessage logMsg = new LogMessage
                        {
                            Filepath = filePath,
                            Text = $"@@ Log created: {DateTime.Now.ToString()}{Environment.NewLine}"
                        };
                        logMessages.Add(logMsg);
                    }
                    catch (Exception fileException)
                    {
                        message = "Create File Exception: " + fileException.Message;
                        return message;
                    }
                }

                if (!File.Exists(filePath))
                {
                    try
                    {
                        // OpenOrCreate with read access creates an empty file without truncating
                        // an existing one, and ReadWrite sharing lets other handles keep the file
                        // open for writing.
                        File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite).Dispose();
                    }
                    catch
                    {

                    }
                }


               
                if (File.Exists(filePath))
                {
                    string logToWrite = log;

                    // Runs on the caller's thread against the file as it is now; entries still
                    // waiting in the queue are not counted.
                    LogUtilities.CheckLogSizeAndResize(filePath, LogSizeMb);

                    StringBuilder strBuilderToLog = new StringBuilder();
                    string logs = Environment.NewLine;

                    if (logInfo)
                    {

                        strBuilderToLog.Append(logs).Append("@@ Log entry:");


                        strBuilderToLog.Append(logs).Append("INFORMATION");
                        strBuilderToLog.Append(logs).Append("Date: ").Append(DateTime.Now.ToString(DATETIME_FORMAT)).Append(logs);
                        logToWrite = strBuilderToLog.ToString() + log;
                    }


                    LogMessage logMsg = new LogMessage
                    {
                        Filepath = filePath,
                        Text = logToWrite
                    };
                    // StartLogging appends this later; a "Log created" entry queued above for the
                    // same file goes first, because the queue keeps order.
                    logMessages.Add(logMsg);

                }
                else
                {
                    message = "Write Log Error. File not exists and cannot be created.";
                    return message;
                }
            }
            catch (Exception writeException)
            {
                message = "Write Log Exception: " + writeException.Message;
                return message;
            }


            return message;
        }

        public string LogException(Exception ex)
        {
            return this.LogException(this.FilePath, ex);
        }



        /// <summary>
        /// Formats ex with GenerateExceptionReport and logs it through LogEntry with logInfo true,
        /// so the report also gets the INFORMATION header.
        /// </summary>
        public string LogException(string filePath, Exception ex)
        {
            string exceptionReport = GenerateExceptionReport(ex);
            return this.LogEntry(filePath, exceptionReport);
        }


        /// <summary>
        /// Returns an empty string for a null exception. Otherwise it returns a multi-line report
        /// with EXCEPTION, date, calling type, message, stack trace, each inner exception, the
        /// parsed line number when above 0, this assembly's file version, and a trailing blank
        /// line.
        /// </summary>
        public string GenerateExceptionReport(Exception ex)
        {
            string exceptionReport = string.Empty;

            if (ex != null)
            {
                string logs = Environment.NewLine;

                StringBuilder strBuilderToLog = new StringBuilder();
                strBuilderToLog.Append("EXCEPTION").Append(logs);

                string methodName = null;
                try
                {
                    // Keeps only the full name of the type declaring the method one frame up; on
                    // failure the Method line is written empty.
                    methodName = new StackFrame(1).GetMethod().DeclaringType.FullName;
                }
                catch { }

                int linha = 0;
                try
                {
                    linha = LogUtilities.GetLineNumber(ex);
                }
                catch { }


                strBuilderToLog.Append("Date: ").Append(DateTime.Now.ToString(DATETIME_FORMAT)).Append(logs);

                strBuilderToLog.Append("Method: ");
                if (methodName != null) strBuilderToLog.Append(methodName);
                strBuilderToLog.Append(logs);


                strBuilderToLog.Append("Message: ").Append(ex.Message).Append(logs);
                strBuilderToLog.Append("Stack Trace: ").Append(ex.StackTrace).Append(logs);


                Exception iex = ex.InnerException;
                while (iex != null)
                {
                    strBuilderToLog.Append("Inner Exception Mensagem: ").Append(iex.Message).Append(logs);
                    strBuilderToLog.Append("Inner Exception Stack Trace: ").Append(iex.StackTrace).Append(logs);
                    iex = iex.InnerException;
                }
                if (linha > 0) strBuilderToLog.Append("Line nº: ").Append(linha).Append(logs);

                string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                strBuilderToLog.Append("Version: ").Append(version).Append(logs);
                strBuilderToLog.Append(logs);

                exceptionReport = strBuilderToLog.ToString();
            }
            return exceptionReport;
        }


    }
}
