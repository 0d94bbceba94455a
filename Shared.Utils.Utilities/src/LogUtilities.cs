/*
 * Appends text to log files on disk, creating the directory and file when needed and trimming the
 * file once it grows past a size limit. LogEntry returns null on success or a message naming the
 * step that failed, while WriteLog formats an exception report and swallows every failure. Both
 * run directory creation, file creation, trimming and appending behind one static lock shared by
 * all instances. CheckLogSizeAndResize and GetLineNumber are public statics that LogWriter reuses.
 * The path-less ILogger members and LogException throw NotSupportedException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Text;
using Shared.Utils.Interfaces;

namespace Shared.Utils.Utilities
{
    public class LogUtilities : ILogger
    {
        /// <summary>
        /// Static, so one lock covers every instance and both LogEntry and WriteLog within this
        /// process; LogWriter has its own separate lock, and other processes are not covered.
        /// </summary>
        private static readonly object writeLogLocker = new object();

        public string LogEntry(string filePath, string log)
        {
            return this.LogEntry(filePath, log, true);
        }
        /// <summary>
        /// Returns null when the text was appended and otherwise a string such as "Invalid Path
        /// Exception: ..." naming the failing step; it never throws. The text is appended exactly
        /// as given, with no header or newline added.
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
                    // The result is discarded, so this only validates the directory part. A bare
                    // name such as "app.log" has an empty directory part, which GetFullPath
                    // rejects, so the method returns an "Invalid Path Exception" message.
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
                            // Walks up to the nearest existing ancestor and creates the whole
                            // missing chain with that ancestor's access rules. If no ancestor
                            // exists, nothing is created and the file creation below fails with a
                            // "Create File Exception" message.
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

                    if (!File.Exists(filePath))
                    {
                        try
                        {
                            // A new file starts with a "@@ Log created:" line; because the text
                            // already ends in NewLine, WriteLine leaves a blank line after it.
                            using (StreamWriter logStreamWriter = new StreamWriter(filePath))
                            {
                                string oneLine = "@@ Log created: " + System.DateTime.Now.ToString() + Environment.NewLine;
                                logStreamWriter.WriteLine(oneLine);
                            }
                        }
                        catch (Exception fileException)
                        {
                            message = "Create File Exception: " + fileException.Message;
                            return message;
                        }
                    }

                    if (File.Exists(filePath))
                    {
                        // Trimming runs before the append, so the file can go past the limit by
                        // one entry until the next call trims it.
                        CheckLogSizeAndResize(filePath, 5);
                        File.AppendAllText(filePath, log);
                    }
                    else
                    {
                        message = "Write Log Error. File not exists and cannot be created.";
                        return message;
                    }

                }

            }
            catch (Exception writeException)
            {
                message = "Write Log Exception: " + writeException.Message;
                return message;
            }


            return message;
        }

        /// <summary>
        /// Builds a plain-text report of ex and every inner exception and appends it to filePath.
        /// Every failure is swallowed, so the caller gets no signal when nothing is written. If
        /// formatting throws midway, the part already built is still written.
        /// </summary>
        public static void WriteLog(string filePath, Exception ex)
        {
            string methodName = null;
            try
            {
                // Frame 1 is WriteLog's caller, and only the full name of its declaring type is
                // kept; if this fails the "From->" line is left out.
                methodName = new StackFrame(1).GetMethod().DeclaringType.FullName;
            }
            catch { }

            int linha = 0;
            try
            {
                linha = GetLineNumber(ex);
            }
            catch { }

            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("Erro-> ")
                    .Append("Date: ").Append(DateTime.Now.ToString()).Append(Environment.NewLine);
                if (methodName != null)
                    sb.Append("From-> ")
                    .Append("Method: ").Append(methodName).Append(Environment.NewLine);
                sb
                    .Append("Mensagem: ").Append(ex.Message).Append(Environment.NewLine)
                    .Append("Stack Trace: ").Append(ex.StackTrace).Append(Environment.NewLine);


                // Follows the InnerException chain to its end, outermost first, adding a message
                // and a stack trace for each.
                Exception iex = ex.InnerException;
                while (iex != null)
                {
                    sb.Append("Inner Exception Mensagem: ").Append(iex.Message).Append(Environment.NewLine);
                    sb.Append("Inner Exception Stack Trace: ").Append(iex.StackTrace).Append(Environment.NewLine);
                    iex = iex.InnerException;
                }
                // A value of 0 means no line number was parsed, so no line is written.
                if (linha > 0) sb.Append("Line nº: ").Append(linha).Append(Environment.NewLine);

                // GetExecutingAssembly here is the assembly containing this class, so the version
                // is this library's file version, not the caller's.
                string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                sb.Append("Version: ").Append(version).Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
            }
            catch
            { }

            try
            {
                string dirNome = Path.GetDirectoryName(filePath);
                try
                {
                    // Validation only; an invalid or empty directory part ends the call silently
                    // with nothing written.
                    Path.GetFullPath(dirNome);
                }
                catch
                {
                    return;
                }


                lock (writeLogLocker)
                {
                    if (!Directory.Exists(dirNome))
                    {

                        try
                        {
                            DirectoryInfo parent = Directory.GetParent(dirNome);

                            while (parent != null && !parent.Exists)
                            {
                                parent = parent.Parent;
                            }

                            if ((parent != null) && parent.Exists)
                            {
                                DirectorySecurity parentAccessControl = parent.GetAccessControl();
                                Directory.CreateDirectory(dirNome, parentAccessControl);
                            }
                        }
                        catch { }
                    }

                    if (!File.Exists(filePath))
                    {
                        try
                        {
                            using (StreamWriter sw = new StreamWriter(filePath))
                            {
                                string oneLine = "@@ Log created: " + System.DateTime.Now.ToString() + Environment.NewLine;
                                sw.WriteLine(oneLine);
                            }
                        }
                        catch { }
                    }

                    if (File.Exists(filePath))
                    {
                        LogUtilities.CheckLogSizeAndResize(filePath, 5);
                        File.AppendAllText(filePath, sb.ToString());
                    }
                }
            }
            catch { }
        }



        /// <summary>
        /// Trims the file once it is larger than sizeMb mebibytes; the default 5 gives 5 * 1024 *
        /// 1024 = 5242880 bytes. The file is rewritten as a "@@ Log resized:" header and a
        /// separator line, followed by the last twentieth of the old lines. With 1000 lines,
        /// Skip(1000 - 50) keeps the final 50. A file with fewer than 20 lines keeps none, because
        /// lines.Count() / 20 is 0.
        /// </summary>
        public static void CheckLogSizeAndResize(string filePath, int sizeMb = 5)
        {
            if (new FileInfo(filePath).Length > sizeMb * 1024 * 1024)
            {
                string[] lines = File.ReadAllLines(filePath);
                StringBuilder strBuilder = new StringBuilder();
                strBuilder
                    .Append("@@ Log resized: ").Append(DateTime.Now).Append(Environment.NewLine)
                    .Append("######################################").Append(Environment.NewLine);
                File.WriteAllText(filePath, strBuilder.ToString());
                File.AppendAllLines(filePath, lines.Skip(lines.Count() - lines.Count() / 20).ToArray());
            }
        }

        public static int GetLineNumber(Exception ex)
        {
            int lineNumber = 0;
            if (ex.StackTrace != null)
            {
                const string lineSearch = ":line ";
                var index = ex.StackTrace.LastIndexOf(lineSearch);
                if (index != -1)
                {
                    string lineNumberText = ex.StackTrace.Substring(index + lineSearch.Length);
                    int.TryParse(lineNumberText, out lineNumber);
                }
            }

            return lineNumber;
        }

        /// <summary>
        /// These ILogger members are not supported by this class; use LogEntry with a path, or
        /// WriteLog.
        /// </summary>
        public string LogException(string filePath, Exception ex)
        {
            throw new NotSupportedException();
        }

        public string LogEntry(string log)
        {
            throw new NotSupportedException();
        }

        public string LogException(Exception ex)
        {
            throw new NotSupportedException();
        }
    }
}
