using System.IO;
using App.Interfaces;
using Autofac;
using Xunit;

namespace Services.ComponentsUpdater.Tests
{
    public class ComponentsUpdaterTests
    {
        private class Service : ComponentsUpdater
        {
            public void StartAndStop()
            {
                OnStart(new string[0]);
                OnStop();
            }
        }

        [Fact]
        public void StartsAndStops()
        {
            TestHost.NewServer();

            new Service().StartAndStop();

            var logs = TestHost.Logs();
            Assert.Contains("Component hot update not available.", logs);
            Assert.Contains("ComponentsUpdater started.", logs);
            Assert.Contains("Stoping...", logs);
        }

        [Fact]
        public void InstallUtilRunsProjectInstaller()
        {
            var exePath = Path.Combine(TestHost.ServiceFolder, "Services.ComponentsUpdater.exe");

            using (var container = TestHost.Build(null))
            {
                container.Resolve<ICmdService>().RunInstallService(exePath);
                container.Resolve<ICmdService>().RunUninstallService(exePath);
            }

            var logs = TestHost.Logs();
            Assert.Contains("installutil.exe \"Services.ComponentsUpdater.exe\" exited with code 0", logs);
            Assert.Contains($"installutil.exe /u \"{exePath}\" exited with code 0", logs);
        }
    }
}
