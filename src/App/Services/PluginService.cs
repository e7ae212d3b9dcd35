using System;
using System.IO;
using System.Linq;
using App.Interfaces;
using Clients.UpdateSystem.Interfaces;
using Serilog;

namespace App.Services
{
    public class PluginService : IPluginService
    {
        private const string Kind = "plugins";

        private readonly IConfigurationService _configurationService;
        private readonly IUpdaterPathService _updaterPathService;
        private readonly IComponentClient _componentClient;
        private readonly IZipArchiveService _zipArchiveService;
        private readonly ILogger _logger;

        public PluginService(IConfigurationService configurationService,
            IUpdaterPathService updaterPathService,
            IComponentClient componentClient,
            IZipArchiveService zipArchiveService,
            ILogger logger)
        {
            _configurationService = configurationService;
            _updaterPathService = updaterPathService;
            _componentClient = componentClient;
            _zipArchiveService = zipArchiveService;
            _logger = logger;
        }

        public void LoadPlugins(string key)
        {
            var packagesFolderPath = Directory.CreateDirectory(Path.Combine(_updaterPathService.PluginsFolderPath, key)).FullName;

            foreach (var name in _componentClient.GetComponents(key, Kind))
            {
                var packagePath = Path.Combine(packagesFolderPath, name + ".zip");
                var loadedPath = packagePath + ".load";

                _componentClient.DownloadComponent(key, Kind, name, loadedPath);

                if (!File.Exists(packagePath) || !File.ReadAllBytes(packagePath).SequenceEqual(File.ReadAllBytes(loadedPath)))
                {
                    File.Copy(loadedPath, packagePath, true);

                    _logger.Information("Plugin {Name} loaded", name);
                }

                File.Delete(loadedPath);
            }
        }

        public void InstallPlugins(string key)
        {
            foreach (var packagePath in GetPackagePaths(key))
            {
                var name = Path.GetFileNameWithoutExtension(packagePath);
                var pluginFolderPath = Path.Combine(_configurationService.Get().IikoPluginsFolderPath, name);
                var packageTime = File.GetLastWriteTime(packagePath);

                if (Directory.Exists(pluginFolderPath) && Directory.GetLastWriteTime(pluginFolderPath) >= packageTime) continue;

                _zipArchiveService.Unzip(packagePath, pluginFolderPath);
                // Overwritten files leave the folder's time as it was; the package's own time would come back truncated under Mono.
                Directory.SetLastWriteTime(pluginFolderPath, DateTime.Now);

                _logger.Information("Plugin {Name} installed in {Path}", name, pluginFolderPath);
            }
        }

        public void DeletePlugins(string key)
        {
            var names = _componentClient.GetComponents(key, Kind);
            var iikoPluginsFolderPath = _configurationService.Get().IikoPluginsFolderPath;

            foreach (var packagePath in GetPackagePaths(key))
            {
                var name = Path.GetFileNameWithoutExtension(packagePath);

                if (names.Contains(name)) continue;

                var pluginFolderPath = string.IsNullOrWhiteSpace(iikoPluginsFolderPath) ? null : Path.Combine(iikoPluginsFolderPath, name);

                if (Directory.Exists(pluginFolderPath)) Directory.Delete(pluginFolderPath, true);

                File.Delete(packagePath);

                _logger.Information("Plugin {Name} deleted", name);
            }
        }

        private string[] GetPackagePaths(string key)
        {
            var packagesFolderPath = Path.Combine(_updaterPathService.PluginsFolderPath, key);

            return Directory.Exists(packagesFolderPath) ? Directory.GetFiles(packagesFolderPath, "*.zip") : new string[0];
        }
    }
}
