/*
 * Reads the screen's horizontal DPI through GDI: Dpi borrows the whole-screen device context, asks
 * GetDeviceCaps for logical pixels per inch, and releases the context. DeviceCaps lists the index
 * values that GetDeviceCaps accepts.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
namespace FenteNor.Cafe.Windows
{
    public partial class Win32
    {
        public static int Dpi
        {
            get
            {
                int dpi;
                IntPtr hdc = GetDC(IntPtr.Zero);
                // Typical results are 96 at 100 percent scaling and 144 at 150 percent.
                dpi = GetDeviceCaps(hdc, DeviceCaps.LOGPIXELSX);
                // Released right after the query so repeated reads do not accumulate screen device
                // contexts.
                ReleaseDC(IntPtr.Zero, hdc);
                return dpi;
            }
        }
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("gdi32.dll")]
        internal static extern int GetDeviceCaps(IntPtr hdc, DeviceCaps nIndex);
    }
    /// <summary>
    /// These are the GDI index constants, passed unchanged to GetDeviceCaps; they are not
    /// sequential, for example LOGPIXELSX is 88 and LOGPIXELSY is 90.
    /// </summary>
    public enum DeviceCaps : int
    {
        DRIVERVERSION = 0,
        TECHNOLOGY = 2,
        HORZSIZE = 4,
        VERTSIZE = 6,
        HORZRES = 8,
        VERTRES = 10,
        BITSPIXEL = 12,
        PLANES = 14,
        NUMBRUSHES = 16,
        NUMPENS = 18,
        NUMMARKERS = 20,
        NUMFONTS = 22,
        NUMCOLORS = 24,
        PDEVICESIZE = 26,
        CURVECAPS = 28,
        LINECAPS = 30,
        POLYGONALCAPS = 32,
        TEXTCAPS = 34,
        CLIPCAPS = 36,
        RASTERCAPS = 38,
        ASPECTX = 40,
        ASPECTY = 42,
        ASPECTXY = 44,
        SHADEBLENDCAPS = 45,
        LOGPIXELSX = 88,
        LOGPIXELSY = 90,
        SIZEPALETTE = 104,
        NUMRESERVED = 106,
        COLORRES = 108,
        PHYSICALWIDTH = 110,
        PHYSICALHEIGHT = 111,
        PHYSICALOFFSETX = 112,
        PHYSICALOFFSETY = 113,
        SCALINGFACTORX = 114,
        SCALINGFACTORY = 115,
        VREFRESH = 116,
        DESKTOPVERTRES = 117,
        DESKTOPHORZRES = 118,
        BLTALIGNMENT = 119,
    }
}
