/*
 * Creates file and directory wrappers from full paths; LogWriter reaches the disk only through
 * them.
 */
namespace FenteNor.Cafe.Platform
{
    public interface IPlatformProvider
    {
        ICafeFileInfo CreateFileInfo(string fullName);
        ICafeDirectoryInfo CreateDirectoryInfo(string fullName);
        string CreateGuid();
    }
}
