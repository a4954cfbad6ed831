/*
 * Walks one temp folder through the IPlatformProvider file and directory wrappers, creating,
 * writing, locking, moving, listing and deleting, and checks each result against the file system.
 * Dispose removes the folder if a failed assertion left it behind.
 */
using System;
using System.IO;
using FenteNor.Cafe.Platform;
using Xunit;

namespace FenteNor.Cafe.Tests
{
    public class PlatformTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void FilesAndFoldersAreCreatedLockedMovedListedAndDeleted()
        {
            IPlatformProvider platformProvider = new PlatformProvider();
            // A folder that does not exist yet is not reported empty, while a freshly created one
            // is.
            Assert.False(platformProvider.CreateDirectoryInfo(folder).IsEmpty);
            ICafeDirectoryInfo directoryInfo = platformProvider.CreateDirectoryInfo(folder);
            directoryInfo.Create();
            Assert.True(directoryInfo.IsEmpty);

            ICafeFileInfo fileInfo = platformProvider.CreateFileInfo(Path.Combine(folder, "a.txt"));
            using (FileStream stream = fileInfo.Create())
                stream.WriteByte(1);
            // Refreshed so that Exists and Length reflect the byte just written.
            fileInfo.Refresh();
            Assert.True(fileInfo.Exists);
            Assert.Equal(1L, fileInfo.Length);
            Assert.Equal(1L, fileInfo.GetPropertyValue("Length"));
            Assert.False(directoryInfo.IsEmpty);

            FileStream locked = fileInfo.OpenLock();
            Assert.NotNull(locked);
            // While the first lock is held, a second OpenLock on the same file returns null. Close
            // releases it.
            Assert.Null(fileInfo.OpenLock());
            fileInfo.Close(locked);

            string movedFullName = Path.Combine(folder, "b.txt");
            fileInfo.MoveTo(movedFullName);
            platformProvider.CreateDirectoryInfo(Path.Combine(folder, "sub")).Create();
            // Listings hold full paths, with files and folders reported separately.
            Assert.Equal(new[] { movedFullName }, directoryInfo.FileFullNames);
            Assert.Equal(new[] { Path.Combine(folder, "sub") }, directoryInfo.DirectoryFullNames);

            platformProvider.CreateFileInfo(movedFullName).Delete();
            Assert.False(File.Exists(movedFullName));
            directoryInfo.Delete(true);
            Assert.False(Directory.Exists(folder));
            Assert.NotEqual(Guid.Empty, Guid.Parse(platformProvider.CreateGuid()));
        }
    }
}
