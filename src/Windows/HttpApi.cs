/*
 * Platform-invoke declarations for the Windows HTTP Server API's initialize and terminate calls,
 * both returning a Win32 error code where zero means success. The version struct is passed by
 * value with sequential layout, matching the native pair of unsigned 16-bit fields.
 */
using System;
using System.Runtime.InteropServices;
namespace FenteNor.Cafe.Windows
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct HTTPAPI_VERSION
    {
        public ushort HttpApiMajorVersion;
        public ushort HttpApiMinorVersion;
        public HTTPAPI_VERSION(ushort majorVersion, ushort minorVersion)
        {
            HttpApiMajorVersion = majorVersion;
            HttpApiMinorVersion = minorVersion;
        }
    }
    internal static class HttpApi
    {
        [DllImport("httpapi.dll")]
        internal static extern uint HttpInitialize(HTTPAPI_VERSION version, uint flags, IntPtr pReserved);
        [DllImport("httpapi.dll")]
        internal static extern uint HttpTerminate(uint flags, IntPtr pReserved);
    }
}
