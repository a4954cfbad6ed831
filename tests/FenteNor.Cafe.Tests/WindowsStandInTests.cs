/*
 * Exercises native entry points through the project's wrappers: the display DPI via Win32.Dpi
 * against a freshly started Xvfb server, folder display names from CafeDirectoryInfo, and release
 * of the handle held by HttpServerApi. The HTTP test probes with HttpTerminate, expecting
 * ERROR_INVALID_PARAMETER once the wrapper has been disposed or finalized.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using FenteNor.Cafe.Net;
using FenteNor.Cafe.Platform;
using FenteNor.Cafe.Windows;
using Xunit;

namespace FenteNor.Cafe.Tests
{
    /// <summary>
    /// Calls into Windows DLLs, run here on the stand-ins in stubs/native.
    /// </summary>
    public class WindowsStandInTests
    {
        private const uint HTTP_INITIALIZE_CONFIG = 2;
        private const uint ERROR_INVALID_PARAMETER = 87;

        [DllImport("httpapi.dll")]
        private static extern uint HttpTerminate(uint flags, IntPtr pReserved);

        [Fact]
        public void DpiIsThatOfTheXDisplay()
        {
            Assert.Equal(120, DpiOnXvfb(":91", 120));
            Assert.Equal(144, DpiOnXvfb(":92", 144));
        }

        private static int DpiOnXvfb(string display, int dpi)
        {
            string oldDisplay = Environment.GetEnvironmentVariable("DISPLAY");
            // The -dpi argument sets the value the test expects Win32.Dpi to return for this
            // display.
            using (Process xvfb = Process.Start(new ProcessStartInfo("Xvfb", display + " -nolisten tcp -dpi " + dpi) { UseShellExecute = false }))
            {
                try
                {
                    Environment.SetEnvironmentVariable("DISPLAY", display);
                    int answer = 0;
                    // The stand-in answers 0 until the server takes connections.
                    for (int i = 0; i < 100 && answer == 0; i++)
                    {
                        Thread.Sleep(100);
                        answer = Win32.Dpi;
                    }
                    return answer;
                }
                finally
                {
                    // DISPLAY is restored before the server is killed, so later code sees the
                    // original display.
                    Environment.SetEnvironmentVariable("DISPLAY", oldDisplay);
                    xvfb.Kill();
                    xvfb.WaitForExit();
                }
            }
        }

        [Fact]
        public void FolderDisplayNamesAreBuiltSegmentBySegment()
        {
            Assert.Equal(Path.Combine(@"C:\", "Users", "Bob"), CafeDirectoryInfo.GetFolderDisplayName(@"C:\Users\Bob"));
            // With the second argument true, the drive segment is kept without its trailing
            // separator.
            Assert.Equal(Path.Combine("C:", "Users", "Bob"), CafeDirectoryInfo.GetFolderDisplayName(@"C:\Users\Bob", true));
            // A trailing separator adds no segment.
            Assert.Equal(@"C:\", CafeDirectoryInfo.GetFolderDisplayName(@"C:\"));
            Assert.Equal(Path.Combine(@"C:\", "Users"), CafeDirectoryInfo.GetFolderDisplayName(@"C:\Users\"));
        }

        [Fact]
        public void HttpServerApiHandleIsClosedOnDisposeAndOnFinalization()
        {
            using (new HttpServerApi())
            {
            }
            Assert.Equal(ERROR_INVALID_PARAMETER, HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero));

            // The object is created in a separate non-inlined method so no local keeps it
            // reachable when the collector runs, leaving its finalizer to release the handle.
            MakeAndLeave();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(ERROR_INVALID_PARAMETER, HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MakeAndLeave()
        {
            new HttpServerApi();
        }
    }
}
