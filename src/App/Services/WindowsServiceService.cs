using System.IO;
using System.Linq;
using App.Interfaces;
using Clients.UpdateSystem.Interfaces;
using Serilog;

namespace App.Services
{
    public class WindowsServiceService : IWindowsServiceService
    {
        private const string Kind = "services";

        private readonly IUpdaterPathService _updaterPathService;
        private readonly IComponentClient _componentClient;
        private readonly IZipArchiveService _zipArchiveService;
        private readonly ICmdService _cmdService;
        private readonly IUpdaterService _updaterService;
        private readonly ILogger _logger;

        public WindowsServiceService(IUpdaterPathService updaterPathService,
            IComponentClient componentClient,
            IZipArchiveService zipArchiveService,
            ICmdService cmdService,
            IUpdaterService updaterService,
            ILogger logger)
        {
            _updaterPathService = updaterPathService;
            _componentClient = componentClient;
            _zipArchiveService = zipArchiveService;
            _cmdService = cmdService;
            _updaterService = updaterService;
            _logger = logger;
        }

        public void InstallWindowsServices(string key)
        {
            var servicesFolderPath = Directory.CreateDirectory(Path.Combine(_updaterPathService.WindowsServicesFolderPath, key)).FullName;

            foreach (var name in _componentClient.GetComponents(key, Kind))
            {
                var serviceFolderPath = Path.Combine(servicesFolderPath, name);

                if (Directory.Exists(serviceFolderPath)) continue;

                var zipPath = serviceFolderPath + ".zip";

                _componentClient.DownloadComponent(key, Kind, name, zipPath);
                _zipArchiveService.Unzip(zipPath, serviceFolderPath);
                File.Delete(zipPath);

                _cmdService.RunInstallService(Path.Combine(serviceFolderPath, name + ".exe"));
                _cmdService.RunStartService(name);

                _logger.Information("Windows service {Name} installed", name);
            }
        }

        public void DeleteWindowsServices(string key)
        {
            var servicesFolderPath = Path.Combine(_updaterPathService.WindowsServicesFolderPath, key);

            if (!Directory.Exists(servicesFolderPath)) return;

            var names = _componentClient.GetComponents(key, Kind);

            foreach (var serviceFolderPath in Directory.GetDirectories(servicesFolderPath))
            {
                var name = Path.GetFileName(serviceFolderPath);

                if (names.Contains(name)) continue;

                var exePath = Path.Combine(serviceFolderPath, name + ".exe");

                _cmdService.RunUninstallService(exePath);
                _updaterService.KillAndDeleteProcess(exePath);
                Directory.Delete(serviceFolderPath, true);

                _logger.Information("Windows service {Name} deleted", name);
            }
        }
    }
}
