using System;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteNor.Cafe.Tests
{
    /// <summary>
    /// A key of the test's own under the current user's hive, deleted with everything below it.
    /// </summary>
    public class TestRegistryKey : IDisposable
    {
        public readonly string FullName = @"Software\FenteNorCafeTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(FullName, false);
        }
    }
}
