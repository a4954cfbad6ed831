/*
 * Directory access behind IPlatformProvider; LogWriter uses Exists and Create to make its log
 * folder.
 */
namespace FenteNor.Cafe.Platform
{
    public interface ICafeDirectoryInfo
    {
        string FullName { get; }
        bool Exists { get; }
        void Create();
        void Delete(bool recursive = false);
        bool IsEmpty { get; }
        string[] FileFullNames { get; }
        string[] DirectoryFullNames { get; }
    }
}
