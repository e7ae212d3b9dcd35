using System.IO;
using App.Interfaces;
using Autofac;
using Services.ComponentsUpdater.Workers.Plugin;
using Xunit;

namespace Services.ComponentsUpdater.Tests
{
    public class PluginWorkersTests
    {
        private readonly string _front = TestHost.NewFolder();
        private readonly string _server;

        public PluginWorkersTests()
        {
            _server = TestHost.NewServer(_front);
            Publish("A", "a1");
            Publish("B", "b1");
            TestHost.Put(_server, "korzh/plugins.txt", "A\r\nB\r\n");
        }

        private void Publish(string name, string text) =>
            TestHost.Zip(Path.Combine(_server, "korzh", "plugins", name + ".zip"), $"lib/{name}.txt", TestHost.Put(_server, "file.txt", text));

        private static string Package(string name) => Path.Combine(TestHost.ServiceFolder, "Plugins", "korzh", name + ".zip");

        private string Installed(string name) => Path.Combine(_front, name, "lib", name + ".txt");

        [Fact]
        public void LoadsPlugins()
        {
            TestHost.Run(typeof(PluginsLoadWorker));

            Assert.True(File.Exists(Package("A")) && File.Exists(Package("B")));
        }

        [Fact]
        public void InstallsPlugins()
        {
            TestHost.Run(typeof(PluginsLoadWorker), typeof(PluginsInstallWorker));

            Assert.Equal("a1", File.ReadAllText(Installed("A")));
            Assert.Equal("b1", File.ReadAllText(Installed("B")));
        }

        [Fact]
        public void DeletesPluginsTheServerNoLongerLists()
        {
            TestHost.Run(typeof(PluginsLoadWorker), typeof(PluginsInstallWorker));
            TestHost.Put(_server, "korzh/plugins.txt", "A\n");

            TestHost.Run(typeof(PluginsDeleteWorker));

            Assert.False(Directory.Exists(Path.Combine(_front, "B")) || File.Exists(Package("B")));
            Assert.True(File.Exists(Installed("A")));
        }

        [Fact]
        public void ReinstallsOnlyChangedPackages()
        {
            using (var container = TestHost.Build(null))
            {
                var pluginService = container.Resolve<IPluginService>();
                pluginService.LoadPlugins("korzh");
                pluginService.InstallPlugins("korzh");
                File.WriteAllText(Installed("A"), "local");
                Publish("B", "b2");

                pluginService.LoadPlugins("korzh");
                pluginService.InstallPlugins("korzh");

                Assert.Equal("local", File.ReadAllText(Installed("A")));
                Assert.Equal("b2", File.ReadAllText(Installed("B")));
            }
        }
    }
}
