/*
 * Wraps DirectoryInfo for the platform abstraction and adds a helper that turns a backslash path
 * into a shell display path. GetFolderDisplayName walks the path one segment at a time, growing
 * the real path alongside. It asks the shell, through SHGetFileInfo, for each prefix's display
 * name, and falls back to the raw segment when none comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
namespace FenteNor.Cafe.Platform
{
    public class CafeDirectoryInfo : ICafeDirectoryInfo
    {
        private DirectoryInfo directoryInfo;
        //
        public CafeDirectoryInfo(string fullName)
        {
            this.directoryInfo = new DirectoryInfo(fullName);
        }
        public string FullName
        {
            get { return directoryInfo.FullName; }
        }
        public bool Exists
        {
            get { return directoryInfo.Exists; }
        }
        public void Create()
        {
            directoryInfo.Create();
        }
        public void Delete(bool recursive=false)
        {
            directoryInfo.Delete(recursive);
        }
        public bool IsEmpty
        {
            get
            {
                // A missing directory reports false here, so missing and empty are told apart.
                if (directoryInfo.Exists)
                    return !Directory.EnumerateFileSystemEntries(directoryInfo.FullName).Any();
                return false;
            }
        }
        public string[] FileFullNames
        {
            get
            {
                IList<string> filePaths = new List<string>();
                // Lists the top level only, as full paths, in the order the file system returns
                // them; throws if the directory does not exist.
                foreach (var filePath in Directory.EnumerateFiles(directoryInfo.FullName))
                {
                    filePaths.Add(filePath);
                }
                return filePaths.ToArray();
            }
        }
        public string[] DirectoryFullNames
        {
            get
            {
                IList<string> directoryPaths = new List<string>();
                foreach (var directoryPath in Directory.EnumerateDirectories(directoryInfo.FullName))
                {
                    directoryPaths.Add(directoryPath);
                }
                return directoryPaths.ToArray();
            }
        }
        /// <summary>
        /// Example: C:\Users\Public splits into C:, Users and Public, and the real path grows as
        /// C:\, C:\Users, C:\Users\Public. The root stays C:\ unless localizeRoot is set, and later
        /// segments take their shell display names. Null or empty input gives an empty string.
        /// </summary>
        public static string GetFolderDisplayName(string folderFullName, bool localizeRoot=false)
        {
            string displayName = "";
            if (!string.IsNullOrEmpty(folderFullName))
            {
                string[] parts = folderFullName.Split('\\');
                string path = "";
                for (int i = 0; i < parts.Length; i++)
                {
                    string part = parts[i];
                    // A trailing separator leaves an empty segment, which names no folder.
                    if (i > 0 && part.Length == 0)
                        continue;
                    // A bare drive such as C: would combine as a drive-relative path (C:Users), so
                    // the separator is added to make it C:\.
                    if (part.EndsWith(":"))
                        part += "\\";
                    path=Path.Combine(path, part);
                    if (i == 0&&!localizeRoot)
                        displayName = Path.Combine(displayName, part);
                    else
                    {
                        string localizedPart = GetDisplayName(path);
                        displayName = Path.Combine(displayName, string.IsNullOrEmpty(localizedPart) ? part : localizedPart);
                    }
                }
            }
            return displayName;
        }
        /// <summary>
        /// Passes the normal-file attribute and asks SHGetFileInfo for the display name only.
        /// </summary>
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private const uint SHGFI_DISPLAYNAME = 0x200;
        [DllImport("shell32", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        /// <summary>
        /// Field order and fixed string sizes follow the Win32 SHFILEINFO layout, so Marshal.SizeOf
        /// gives the size passed as cbSizeFileInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }
        /// <summary>
        /// Only the display-name field of the result is read; an empty name makes
        /// GetFolderDisplayName fall back to the raw segment.
        /// </summary>
        private static string GetDisplayName(string path)
        {
            SHFILEINFO shFileInfo;
            SHGetFileInfo(path, FILE_ATTRIBUTE_NORMAL, out shFileInfo, (uint)Marshal.SizeOf(typeof(SHFILEINFO)), SHGFI_DISPLAYNAME);
            return shFileInfo.szDisplayName;
        }
    }
}
