using System;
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

        /// <summary>
        /// Runs on finalization and always terminates the HTTP API config initialization.
        /// </summary>
        ~HttpServerApi()
        {
            HttpApi.HttpTerminate(HTTP_INITIALIZE_CONFIG, IntPtr.Zero);
        }
    }
}
