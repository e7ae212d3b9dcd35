using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using App.Extensions.Builder;
using Autofac;
using Newtonsoft.Json.Linq;

namespace Services.ComponentsUpdater.Tests
{
    internal static class TestHost
    {
        public static readonly string ServiceFolder = Path.GetDirectoryName(typeof(ServicesContext).Assembly.Location);
        public static readonly string ScLog = Path.Combine(ServiceFolder, "sc.log");

        static TestHost()
        {
            Environment.SetEnvironmentVariable("SC_LOG", ScLog);
            File.Delete(ScLog);
            Delete("Logs");
        }

        public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        // A new update server folder, config.json pointing at it, and no components loaded yet.
        public static string NewServer(string iikoPluginsFolderPath = "", int mqPort = 1)
        {
            var server = NewFolder();
            var configPath = Path.Combine(ServiceFolder, "config.json");
            var config = JObject.Parse(File.ReadAllText(configPath));
            config["ServerUrl"] = new Uri(server + "/").AbsoluteUri;
            config["IikoPluginsFolderPath"] = iikoPluginsFolderPath;
            config["MqPort"] = mqPort;
            File.WriteAllText(configPath, config.ToString());
            Delete("Plugins");
            Delete("WindowsServices");
            return server;
        }

        public static string Put(string folder, string relativePath, string text)
        {
            var path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static void Zip(string zipPath, string entryName, string sourcePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(zipPath));
            File.Delete(zipPath);
            using (var archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                archive.CreateEntryFromFile(sourcePath, entryName);
            }
        }

        public static IContainer Build(Action<ContainerBuilder> register, params Type[] workers)
        {
            var builder = ServicesContext.AddServices(new ContainerBuilder());
            builder.RegisterTypes(workers).AsSelf();
            register?.Invoke(builder);
            return builder.Build();
        }

        // Each worker does its job from its constructor, as the service resolves it.
        public static void Run(params Type[] workers)
        {
            using (var container = Build(null, workers))
            {
                foreach (var worker in workers) container.Resolve(worker);
            }
        }

        public static string Logs() => string.Concat(Directory.GetFiles(Path.Combine(ServiceFolder, "Logs")).Select(path =>
        {
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }));

        private static void Delete(string folder)
        {
            if (Directory.Exists(Path.Combine(ServiceFolder, folder))) Directory.Delete(Path.Combine(ServiceFolder, folder), true);
        }
    }
}
