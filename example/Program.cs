using System;
using System.IO;
using FenteNor.Cafe.Logging;
using FenteNor.Cafe.Platform;

namespace Example
{
    public static class Program
    {
        private const string RegistryBaseKey = @"Software\FenteNorCafeExample";

        public static void Main()
        {
            string logFolder = Path.Combine(Path.GetTempPath(), "FenteNorCafeExample");
            string logFile = Path.Combine(logFolder, "Module.log");
            File.Delete(logFile);

            // Logging: turn it on for a module, write through Log, then turn it off.
            LogRegistry logRegistry = new LogRegistry(RegistryBaseKey + @"\Module", RegistryBaseKey);
            logRegistry.IsLoggingEnabled = true;
            LogWriterWin logWriter = new LogWriterWin("Module", logFolder, RegistryBaseKey, "Module", new PlatformProvider());
            Log.Writer = logWriter;
            Log.Write(LogImportance.High, "a warning");
            Log.Write(LogImportance.Medium, "some information");
            Log.WriteInput("answer", 42);
            logRegistry.IsLoggingEnabled = false;
            Log.Write(LogImportance.High, "not written: logging is off");
            Console.WriteLine("Log file " + logFile + ":");
            Console.Write(File.ReadAllText(logFile));
        }
    }
}
