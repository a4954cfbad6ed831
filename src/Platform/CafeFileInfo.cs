/*
 * Wraps FileInfo behind ICafeFileInfo and opens streams with explicit sharing. Read and write
 * streams let others read and write alongside, while OpenLock shares only reading, so no other
 * writer can open the file. Failures in OpenLock and Close are logged rather than thrown.
 */
using System;
using System.IO;
using System.Reflection;
using FenteNor.Cafe.Logging;
namespace FenteNor.Cafe.Platform
{
    public class CafeFileInfo : ICafeFileInfo
    {
        private FileInfo fileInfo;
        public CafeFileInfo(string fullName)
        {
            fileInfo = new FileInfo(fullName);
        }
        #region ICafeFileInfo Members
        public string FullName
        {
            get { return fileInfo.FullName; }
        }
        /// <summary>
        /// Like Exists, this reflects FileInfo's cached state until Refresh is called; it throws if
        /// the file does not exist.
        /// </summary>
        public long Length
        {
            get { return fileInfo.Length; }
        }
        public bool Exists
        {
            get { return fileInfo.Exists; }
        }
        public FileStream Create()
        {
            return fileInfo.Create();
        }
        public FileStream OpenRead()
        {
            return new FileStream(FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }
        public FileStream OpenWrite(bool append)
        {
            // When append is true, existing content is kept and writes go to its end; when false,
            // the file is truncated or created.
            return new FileStream(FullName, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        }
        /// <summary>
        /// Returns null when the file cannot be opened, for example when it is missing or already
        /// held by a writer, so callers must check for null.
        /// </summary>
        public FileStream OpenLock()
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(FullName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            }
            catch (Exception)
            {
                Log.Write(LogImportance.High, "Failed to lock file '" + fileInfo.FullName + "'.");
            }
            return fs;
        }
        public void Close(FileStream fileStream)
        {
            if (fileStream != null)
            {
                try
                {
                    fileStream.Close();
                }
                catch (Exception x)
                {
                    Log.Write(x);
                }
            }
        }
        public void MoveTo(string destinationFileFullName)
        {
            fileInfo.MoveTo(destinationFileFullName);
        }
        public void Delete()
        {
            fileInfo.Delete();
        }
        public void Refresh()
        {
            fileInfo.Refresh();
        }
        //
        public object GetPropertyValue(string name)
        {
            // name must be a public instance property of FileInfo, such as Length or CreationTime;
            // the value comes back boxed.
            Type fileInfoType = fileInfo.GetType();
            PropertyInfo property = fileInfoType.GetProperty(name);
            return property.GetValue(fileInfo, null);
        }
        #endregion
    }
}
