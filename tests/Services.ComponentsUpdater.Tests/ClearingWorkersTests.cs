using System;
using System.IO;
using Services.ComponentsUpdater.Workers;
using Xunit;

namespace Services.ComponentsUpdater.Tests
{
    public class ClearingWorkersTests
    {
        private static string Log(string folder, string name, int daysOld)
        {
            var path = TestHost.Put(folder, name, "");
            File.SetLastWriteTime(path, DateTime.Now.AddDays(-daysOld));
            return path;
        }

        [Fact]
        public void ClearsLogsOlderThan30Days()
        {
            var front = TestHost.NewFolder();
            TestHost.NewServer(Directory.CreateDirectory(Path.Combine(front, "Plugins")).FullName);
            var serviceLogs = Path.Combine(TestHost.ServiceFolder, "Logs");
            var frontLogs = Path.Combine(front, "Logs");
            var removed = new[] { Log(serviceLogs, "SetUp.log", 31), Log(serviceLogs, "Services.Updater-1.log", 31), Log(frontLogs, "plugin.log", 31) };
            var kept = new[] { Log(serviceLogs, "Services.Updater-2.log", 29), Log(serviceLogs, "other.log", 31), Log(frontLogs, "front.log", 31) };

            TestHost.Run(typeof(OldLogsClearingWorker));

            Assert.All(removed, path => Assert.False(File.Exists(path)));
            Assert.All(kept, path => Assert.True(File.Exists(path)));
        }

        [Fact]
        public void RemovesOldUpdateSystems()
        {
            TestHost.NewServer();
            var commonFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var thirdGeneration = Path.Combine(commonFolder, "VersionControl", "Resto.Front.Api.SdkV7");
            var secondGeneration = Path.Combine(commonFolder, "PluginVersionControl");
            TestHost.Put(thirdGeneration, "PluginUpdater/PluginUpdaterService.exe", "");
            TestHost.Put(secondGeneration, "UpdaterService.exe", "");

            TestHost.Run(typeof(OldComponentsClearingWorker));

            Assert.False(Directory.Exists(thirdGeneration) || Directory.Exists(secondGeneration));
            Assert.Contains("The obsolete component Resto.Front.Api.SdkV7 has been removed.", TestHost.Logs());
        }
    }
}
