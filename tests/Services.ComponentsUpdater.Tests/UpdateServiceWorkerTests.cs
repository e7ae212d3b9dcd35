using System;
using System.IO;
using App.Interfaces;
using Autofac;
using Moq;
using Services.ComponentsUpdater.Workers;
using Xunit;

namespace Services.ComponentsUpdater.Tests
{
    public class UpdateServiceWorkerTests
    {
        [Fact]
        public void InstallsUpdaterFromServer()
        {
            var server = TestHost.NewServer();
            File.Delete(Path.Combine(TestHost.ServiceFolder, "Updater.Packages.txt"));
            TestHost.Put(server, "korzh/updater-version.txt", "2.0.1.3\n");
            TestHost.Zip(Path.Combine(server, "updater", "packages.zip"), "Updater.Packages.txt", TestHost.Put(server, "p.txt", "packages"));
            File.Copy(Path.Combine(TestHost.ServiceFolder, "Services.ComponentsUpdater.exe"), Path.Combine(server, "updater", "Services.Updater.exe"));

            using (var container = TestHost.Build(null, typeof(UpdateServiceWorker)))
            {
                container.Resolve<UpdateServiceWorker>().Elapsed();
            }

            Assert.True(File.Exists(Path.Combine(TestHost.ServiceFolder, "Updater.Packages.txt")));
            Assert.Contains("installutil.exe \"Services.Updater.exe\" exited with code 0", TestHost.Logs());
            Assert.Contains("start Services.Updater", File.ReadAllText(TestHost.ScLog));
            Assert.Contains("Services.Updater version 2.0.1.3 installed", TestHost.Logs());
        }

        [Fact]
        public void ChoosesTheVersionToInstall()
        {
            var server = TestHost.NewServer();
            var now = DateTime.Now;
            var clock = new Mock<IDateTimeService>();
            clock.Setup(service => service.Now).Returns(() => now);
            var updater = new Mock<IUpdaterService>();
            updater.Setup(service => service.GetInstallVersionServiceUpdater()).Returns("2.0.1.3");

            using (var container = TestHost.Build(builder =>
            {
                builder.RegisterInstance(clock.Object);
                builder.RegisterInstance(updater.Object);
                builder.RegisterInstance(Mock.Of<IZipArchiveService>());
            }, typeof(UpdateServiceWorker)))
            {
                var worker = container.Resolve<UpdateServiceWorker>();
                void Check(int minutesLater, string serverVersion, int installs)
                {
                    TestHost.Put(server, "korzh/updater-version.txt", serverVersion);
                    now = now.AddMinutes(minutesLater);
                    worker.Elapsed();
                    updater.Verify(service => service.InstallAndRunUpdater(), Times.Exactly(installs));
                }

                // For 30 minutes the carried version stands; then the server's, once seven checks in a row differ.
                Check(29, "3.0.0.0", 0);
                for (var check = 1; check < 7; check++) Check(31, "3.0.0.0", 0);
                Check(31, "3.0.0.0", 1);

                // An empty answer skips the update.
                updater.Setup(service => service.GetInstallVersionServiceUpdater()).Returns("1.0.0.0");
                Check(31, "", 1);
            }
        }
    }
}
