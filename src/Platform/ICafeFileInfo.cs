/*
 * File access behind IPlatformProvider that hands out FileStreams; LogWriter appends through
 * OpenWrite(true) and rotates with Exists, Delete and MoveTo.
 */
using System.IO;
namespace FenteNor.Cafe.Platform
{
    public interface ICafeFileInfo
    {
        string FullName { get; }
        long Length { get; }
        bool Exists { get; }
        FileStream Create();
        FileStream OpenRead();
        FileStream OpenWrite(bool append);
        FileStream OpenLock();
        void Close(FileStream fileStream);
        void MoveTo(string destinationFileFullName);
        void Delete();
        void Refresh();
        object GetPropertyValue(string name);
    }
}
