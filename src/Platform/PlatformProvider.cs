/*
 * Factory that hands out the real file-system wrappers and new GUID strings behind
 * IPlatformProvider; the GUIDs use the default hyphenated 36-character form.
 */
using System;
using FenteNor.Cafe.Logging;
namespace FenteNor.Cafe.Platform
{
    public class PlatformProvider : IPlatformProvider
    {
        public ICafeFileInfo CreateFileInfo(string fullName)
        {
            return new CafeFileInfo(fullName);
        }
        public ICafeDirectoryInfo CreateDirectoryInfo(string fullName)
        {
            return new CafeDirectoryInfo(fullName);
        }
        public string CreateGuid()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
