/*
 * Holds an initialization of the Windows HTTP Server API in configuration mode for the lifetime of
 * an instance. The constructor initializes version 1.0 or throws a Win32Exception carrying the
 * returned code. Dispose, or the finalizer when Dispose never ran, terminates it.
 */
using System;
using System.ComponentModel;
using FenteNor.Cafe.Windows;
using FenteNor.Cafe.Logging;

namespace FenteNor.Cafe.Net
{
    public partial class HttpServerApi : IDisposable
    {
        //
        // Http API constants
        //
        internal const uint ERROR_NO_MORE_ITEMS = 259;
        internal const uint ERROR_INSUFFICIENT_BUFFER = 122;
        internal const uint NO_ERROR = 0;
        internal const uint HTTP_INITIALIZE_CONFIG = 0x00000002;

        public HttpServerApi()
        {
            uint result = HttpApi.HttpInitialize(new HTTPAPI_VERSION(1, 0), HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
            if (result != NO_ERROR)
                throw new Win32Exception((int)result);
        }
        public void Dispose()
        {
            HttpApi.HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
            // Suppressing finalization keeps HttpTerminate from running a second time after
            // Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs on finalization, unless Dispose ran, and terminates the HTTP API config initialization.
        /// </summary>
        ~HttpServerApi()
        {
            HttpApi.HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
        }
    }
}
