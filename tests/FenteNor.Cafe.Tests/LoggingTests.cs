/*
 * Tests the registry-driven logging settings and the file writer that follows them. Each test gets
 * its own registry key and temp folder. LogRegistry reads and writes the Module\Logging subkey and
 * a change counter. LogWriterWin, installed as Log.Writer, writes Module.log in that folder. All
 * writes go through the static Log class, so Dispose detaches the writer before closing its file.
 * The assembly-wide setting in TestRegistryKey.cs keeps these tests from running in parallel on
 * that shared static.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using FenteNor.Cafe.Logging;
using FenteNor.Cafe.Platform;
using Xunit;

namespace FenteNor.Cafe.Tests
{
    public class LoggingTests : IDisposable
    {
        /// <summary>
        /// Unique for each test instance, so one test never sees another's settings. Dispose
        /// removes it along with everything below it.
        /// </summary>
        private readonly TestRegistryKey key = new TestRegistryKey();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private LogWriterWin writer;

        public void Dispose()
        {
            // Cleared so the static Log no longer points at this test's writer once its file is
            // closed on the next line.
            Log.Writer = null;
            if (writer != null)
                writer.CloseLogFile();
            key.Dispose();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private LogRegistry NewLogRegistry()
        {
            // The first path is the one whose Logging subkey SetLoggingValue writes to, and both
            // paths sit under the test's own key.
            return new LogRegistry(key.FullName + @"\Module", key.FullName);
        }

        private void SetLoggingValue(string name, object value)
        {
            using (RegistryKey loggingKey = Registry.CurrentUser.CreateSubKey(key.FullName + @"\Module\Logging"))
                loggingKey.SetValue(name, value);
        }

        private void StartWriter()
        {
            // Its settings come from the same Module\Logging subkey that SetLoggingValue and
            // NewLogRegistry use. LogFile expects its output as Module.log in folder.
            writer = new LogWriterWin("Module", folder, key.FullName, "Module", new PlatformProvider());
            Log.Writer = writer;
        }

        private string LogFile
        {
            get { return Path.Combine(folder, "Module.log"); }
        }

        private string ReadLog(string fullName)
        {
            using (var reader = new StreamReader(new CafeFileInfo(fullName).OpenRead()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void LogRegistryTurnsLoggingOnAndOffAndMovesTheCounter()
        {
            LogRegistry logRegistry = NewLogRegistry();
            logRegistry.IsLoggingEnabled = true;
            Assert.True(logRegistry.IsLoggingEnabled);
            // The first enable creates the logging key and moves the shared counter.
            Assert.Equal(1, logRegistry.ChangeCounter);
            logRegistry.ReadLogSettingsFromRegistry(out bool enabled, out LogLevel logLevel, out int maxLogFileSize);
            Assert.True(enabled);
            // Enabling through LogRegistry turns on all six levels and sets the size to
            // 10,000,000.
            Assert.Equal(LogLevel.Protocol | LogLevel.Errors | LogLevel.Warnings | LogLevel.EnterLeave | LogLevel.Info | LogLevel.Verbose, logLevel);
            Assert.Equal(10000000, maxLogFileSize);

            int counter = logRegistry.ChangeCounter;
            logRegistry.IsLoggingEnabled = false;
            Assert.False(logRegistry.IsLoggingEnabled);
            Assert.Equal(counter + 1, logRegistry.ChangeCounter);
            // An explicit counter value sticks here because the key already exists, unlike in the
            // next test.
            logRegistry.ChangeCounter = 7;
            Assert.Equal(7, logRegistry.ChangeCounter);
        }

        [Fact]
        public void LogRegistryAnswersForMissingKeysAndValues()
        {
            LogRegistry logRegistry = NewLogRegistry();
            logRegistry.ChangeCounter = 5;
            // With no key yet, the assignment is dropped and the counter reads 0. The flag, the
            // level set and the size read as off, None and 0.
            Assert.Equal(0, logRegistry.ChangeCounter);
            Assert.False(logRegistry.IsLoggingEnabled);
            logRegistry.ReadLogSettingsFromRegistry(out bool enabled, out LogLevel logLevel, out int maxLogFileSize);
            Assert.False(enabled);
            Assert.Equal(LogLevel.None, logLevel);
            Assert.Equal(0, maxLogFileSize);

            // A present key without a size defaults it; a flag that is not a DWORD reads as off.
            SetLoggingValue("Enabled", "1");
            // A DWORD 1 for LevelErrors adds Errors to the level set even though Enabled stays
            // off.
            SetLoggingValue("LevelErrors", 1);
            Assert.False(logRegistry.IsLoggingEnabled);
            logRegistry.ReadLogSettingsFromRegistry(out enabled, out logLevel, out maxLogFileSize);
            Assert.False(enabled);
            Assert.Equal(LogLevel.Errors, logLevel);
            Assert.Equal(10000000, maxLogFileSize);
        }

        [Fact]
        public void LogWritesReachTheModuleFileOfAnEnabledWriter()
        {
            NewLogRegistry().IsLoggingEnabled = true;
            StartWriter();
            Log.Write(LogImportance.High, "a warning");
            Log.Write(LogImportance.Medium, "some info");
            string text = ReadLog(LogFile);
            Assert.Contains("a warning", text);
            Assert.Contains("some info", text);
        }

        [Fact]
        public void OnlyEnabledLevelsAreWrittenIndentedByDepth()
        {
            SetLoggingValue("Enabled", 1);
            SetLoggingValue("LevelWarnings", 1);
            SetLoggingValue("LevelEnterLeave", 1);
            StartWriter();
            MethodBase method = MethodBase.GetCurrentMethod();
            // Only Warnings and EnterLeave are on, so this exception, the Medium message and the
            // input value all stay out of the file.
            Log.Write(new InvalidOperationException("an error"));
            // The returned depth sets the indent of two spaces per level, and passing it back to
            // WriteLeave closes that level. For example, depth 1 gives two spaces before Enter and
            // Leave and four before the inner warning.
            int depth = Log.WriteEnter(method);
            Log.Write(LogImportance.High, "inner warning");
            Log.Write(LogImportance.Medium, "inner info");
            Log.WriteInput("input", 42);
            Log.WriteLeave(method, depth);
            Log.Write(LogImportance.High, "outer warning");

            // Each line is a 23-character time stamp, a space and the indented text.
            string indent = new string(' ', depth * 2);
            // Substring(24) strips the stamp and its space, leaving only the indentation and text
            // to compare.
            string[] lines = ReadLog(LogFile).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[]
            {
                indent + "Enter LoggingTests.OnlyEnabledLevelsAreWrittenIndentedByDepth",
                indent + "  inner warning",
                indent + "Leave LoggingTests.OnlyEnabledLevelsAreWrittenIndentedByDepth",
                indent + "outer warning",
            }, Array.ConvertAll(lines, line => line.Substring(24)));
        }

        [Fact]
        public void SettingsAreRereadOnlyWhenTheCounterMoves()
        {
            LogRegistry logRegistry = NewLogRegistry();
            logRegistry.IsLoggingEnabled = true;
            StartWriter();
            Log.Write(LogImportance.Medium, "first");
            // Turning LevelInfo off in the registry alone does not reach the running writer, so
            // "second" is still written.
            SetLoggingValue("LevelInfo", 0);
            Log.Write(LogImportance.Medium, "second");
            // Moving the counter makes the writer reread its settings, so the Medium message
            // "third" is now dropped.
            logRegistry.ChangeCounter++;
            Log.Write(LogImportance.Medium, "third");

            string text = ReadLog(LogFile);
            Assert.Contains("first", text);
            Assert.Contains("second", text);
            Assert.DoesNotContain("third", text);
        }

        [Fact]
        public void DisablingClosesTheFile()
        {
            LogRegistry logRegistry = NewLogRegistry();
            logRegistry.IsLoggingEnabled = true;
            StartWriter();
            Log.Write(LogImportance.High, "before");
            // While logging is on, the writer holds Module.log open, so an exclusive open fails.
            Assert.Throws<IOException>(() => new FileStream(LogFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close());

            logRegistry.IsLoggingEnabled = false;
            Log.Write(LogImportance.High, "after");
            // The exclusive open succeeds now because disabling closed the file.
            new FileStream(LogFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            Assert.DoesNotContain("after", ReadLog(LogFile));
        }

        [Fact]
        public void AFullFileIsMovedAsideToOneBackup()
        {
            NewLogRegistry().IsLoggingEnabled = true;
            // Six stamped lines exceed a 100-byte cap, so the file must be moved aside at least
            // once while writing.
            SetLoggingValue("MaxFileSize", 100);
            StartWriter();
            for (int i = 1; i <= 6; i++)
                Log.Write(LogImportance.High, "line number " + i);

            Assert.InRange(new FileInfo(LogFile).Length, 1, 100);
            Assert.Contains("line number 6", ReadLog(LogFile));
            Assert.Contains("line number 4", ReadLog(LogFile + ".bak"));
            Assert.DoesNotContain("line number 1", ReadLog(LogFile + ".bak"));
        }
    }
}
