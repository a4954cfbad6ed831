/*
 * Windows log writer that takes its settings from the registry through LogRegistry. It re-reads
 * them only when the shared change counter differs from the value cached in LogChangeCounter. A
 * re-read that finds logging disabled closes the open log file.
 */
using System.Diagnostics.CodeAnalysis;
using FenteNor.Cafe.Platform;
namespace FenteNor.Cafe.Logging
{
    public class LogWriterWin : LogWriter
    {
        private LogRegistry logRegistry;
        public LogWriterWin(string moduleName, string folderBaseFullName, string regBaseKeyFullName, string regModuleKeyName, IPlatformProvider platformProvider)
            : base(moduleName, folderBaseFullName, platformProvider)
        {
            // The module's settings key is base\module, while the change counter is read from the
            // base key itself, so writers given the same base key share one counter.
            logRegistry = new LogRegistry(regBaseKeyFullName + "\\" + regModuleKeyName, regBaseKeyFullName);
        }
        protected override void ReadLogSettings()
        {
            int logChangeCounter = logRegistry.ChangeCounter;
            if(logChangeCounter!=LogChangeCounter)
            {
                LogChangeCounter = logChangeCounter;
                bool newEnabled;
                LogLevel newLogLevel;
                int newMaxLogFileSize;
                logRegistry.ReadLogSettingsFromRegistry(out newEnabled, out newLogLevel, out newMaxLogFileSize);
                Enabled = newEnabled;
                LogLevel = newLogLevel;
                MaxLogFileSize = newMaxLogFileSize;
                if(!newEnabled)
                    CloseLogFile();
            }
        }
    }
}
