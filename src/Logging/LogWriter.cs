/*
 * Writes timestamped UTF-8 lines for one module to a file whose stream stays open between calls.
 * Each Write first has the subclass refresh Enabled, LogLevel and MaxLogFileSize through
 * ReadLogSettings, then drops the line unless logging is enabled and the line's level bit is in
 * the mask. The file is opened on the first line that passes, in append mode, after its folder is
 * created if needed.
 */
using System;
using System.IO;
using System.Text;
using FenteNor.Cafe.Platform;
namespace FenteNor.Cafe.Logging
{
    /// <summary>
    /// Writes a module's lines to &lt;moduleName&gt;.log in the base folder, kept open between writes;
    /// a write that would pass MaxLogFileSize first moves the file aside to a single backup.
    /// </summary>
    public abstract class LogWriter
    {
        private string moduleName;
        private string folderBaseFullName;
        private IPlatformProvider platformProvider;
        private FileStream logFileStream;
        private bool enabled;
        private LogLevel logLevel;
        private int maxLogFileSize;
        // Null until the settings are read once; a missing counter key reads 0.
        private int? logChangeCounter;
        //
        protected LogWriter(string moduleName, string folderBaseFullName, IPlatformProvider platformProvider)
        {
            this.moduleName = moduleName;
            this.folderBaseFullName = folderBaseFullName;
            this.platformProvider = platformProvider;
        }
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        public LogLevel LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }
        public int MaxLogFileSize
        {
            get { return maxLogFileSize; }
            set { maxLogFileSize = value; }
        }
        public int? LogChangeCounter
        {
            get { return logChangeCounter; }
            set { logChangeCounter = value; }
        }
        private string LogFileFullName
        {
            get { return Path.Combine(folderBaseFullName, moduleName + ".log"); }
        }
        protected abstract void ReadLogSettings();
        public void Write(LogLevel lineLogLevel, string text)
        {
            ReadLogSettings();
            // Mask test: with LogLevel Errors|Warnings (6), an Info line (16) gives 6 & 16 = 0 and
            // is dropped, while a Warnings line (4) gives 4 and is written.
            if (!Enabled || (LogLevel & lineLogLevel) == LogLevel.None)
                return;
            byte[] line = Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
            if (logFileStream == null)
                OpenLogFile();
            // The empty-file check lets a line larger than the limit still be written instead of
            // rotating again and again; with a limit of 1000, a 980-byte file and a 40-byte line,
            // 1020 > 1000 rotates first.
            if (logFileStream.Length > 0 && logFileStream.Length + line.Length > MaxLogFileSize)
            {
                CloseLogFile();
                ICafeFileInfo backupFileInfo = platformProvider.CreateFileInfo(LogFileFullName + ".bak");
                // Deleting the old backup first keeps a single one and frees its name for the
                // move.
                if (backupFileInfo.Exists)
                    backupFileInfo.Delete();
                platformProvider.CreateFileInfo(LogFileFullName).MoveTo(backupFileInfo.FullName);
                OpenLogFile();
            }
            logFileStream.Write(line, 0, line.Length);
            // Flushing each line puts it in the file even if CloseLogFile is never called.
            logFileStream.Flush();
        }
        public void CloseLogFile()
        {
            if (logFileStream != null)
            {
                logFileStream.Close();
                logFileStream = null;
            }
        }
        private void OpenLogFile()
        {
            ICafeDirectoryInfo folderInfo = platformProvider.CreateDirectoryInfo(folderBaseFullName);
            if (!folderInfo.Exists)
                folderInfo.Create();
            logFileStream = platformProvider.CreateFileInfo(LogFileFullName).OpenWrite(true);
        }
    }
}
