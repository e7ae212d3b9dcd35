using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using App.Handlers;
using App.Interfaces;
using Autofac;
using Moq;
using Terminal.Sdk.Interfaces;
using Xunit;

namespace Services.ComponentsUpdater.Tests
{
    public class TaskHandlerTests
    {
        [Fact]
        public async Task RunsQueueTasksPastUnknownAndFailingOnes()
        {
            var queue = new TcpListener(IPAddress.Loopback, 0);
            queue.Start();
            var server = TestHost.NewServer(mqPort: ((IPEndPoint)queue.LocalEndpoint).Port);
            TestHost.Put(server, "korzh/plugins.txt", "A");
            TestHost.Zip(Path.Combine(server, "korzh", "plugins", "A.zip"), "A.txt", TestHost.Put(server, "A.txt", "a"));
            var package = Path.Combine(TestHost.ServiceFolder, "Plugins", "korzh", "A.zip");

            using (var container = TestHost.Build(null))
            {
                await container.Resolve<ITerminalService>().ConnectWithMqAsync();
                container.Resolve<TaskHandler>();

                using (var client = await queue.AcceptTcpClientAsync())
                using (var writer = new StreamWriter(client.GetStream()))
                {
                    writer.Write("Unknown korzh\nInstallWindowsServices korzh\nLoadPlugins korzh\n");
                }

                for (var i = 0; i < 100 && !File.Exists(package); i++) Thread.Sleep(100);
            }

            Assert.True(File.Exists(package));
            Assert.Contains("[WRN] Unknown task Unknown korzh", TestHost.Logs());
        }

        [Fact]
        public void GoesOnReceivingAfterAFailedReceive()
        {
            var terminal = new Mock<ITerminalService>();
            terminal.SetupSequence(service => service.ReceiveTaskAsync())
                .ThrowsAsync(new IOException()).ReturnsAsync("DeletePlugins korzh").ReturnsAsync((string)null);
            var plugins = new Mock<IPluginService>();

            using (var container = TestHost.Build(builder =>
            {
                builder.RegisterInstance(terminal.Object);
                builder.RegisterInstance(plugins.Object);
            }))
            {
                container.Resolve<TaskHandler>();
                for (var i = 0; i < 100 && plugins.Invocations.Count == 0; i++) Thread.Sleep(100);
            }

            plugins.Verify(service => service.DeletePlugins("korzh"));
        }
    }
}
