using System.IO;
using System.Linq;
using Services.ComponentsUpdater.Workers.WindowsService;
using Xunit;

namespace Services.ComponentsUpdater.Tests
{
    public class WindowsServiceWorkersTests
    {
        private const string Name = "Korzh.Service";

        private static readonly string ExePath = Path.Combine(TestHost.ServiceFolder, "WindowsServices", "korzh", Name, Name + ".exe");

        [Fact]
        public void InstallsListedServicesOnce()
        {
            var server = TestHost.NewServer();
            TestHost.Put(server, "korzh/services.txt", Name);
            TestHost.Zip(Path.Combine(server, "korzh", "services", Name + ".zip"), Name + ".exe", Path.Combine(TestHost.ServiceFolder, "Services.ComponentsUpdater.exe"));
            File.Delete(TestHost.ScLog);

            TestHost.Run(typeof(WindowsServicesInstallWorker));
            TestHost.Run(typeof(WindowsServicesInstallWorker));

            Assert.True(File.Exists(ExePath));
            Assert.Contains($"installutil.exe \"{Name}.exe\" exited with code 0", TestHost.Logs());
            Assert.Equal(new[] { $"start {Name}" }, File.ReadAllLines(TestHost.ScLog).Where(line => line.Contains(Name)));
        }

        [Fact]
        public void DeletesServicesTheServerNoLongerLists()
        {
            var server = TestHost.NewServer();
            TestHost.Put(server, "korzh/services.txt", "Other");
            TestHost.Put(Path.GetDirectoryName(ExePath), Name + ".exe", "");

            TestHost.Run(typeof(WindowsServicesDeleteWorker));

            Assert.False(Directory.Exists(Path.GetDirectoryName(ExePath)));
            Assert.Contains($"installutil.exe /u \"{ExePath}\" exited with code", TestHost.Logs());
        }
    }
}
