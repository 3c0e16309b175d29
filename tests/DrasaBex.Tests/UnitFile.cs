using System;
using System.IO;
using Xunit;

namespace DrasaBex.Tests
{
    /// <summary>
    /// Points the stand-in at the tests' own unit file before the first wrapper is made. All tests
    /// share the one unit of the process, so they run in this one collection.
    /// </summary>
    public class UnitFile
    {
        public UnitFile()
        {
            Environment.SetEnvironmentVariable("CCAUX2_UNIT", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "unit.txt"));
        }
    }

    [CollectionDefinition("unit")]
    public class UnitCollection : ICollectionFixture<UnitFile> { }
}
