using System;
using System.Diagnostics;
using System.IO;
using App.Interfaces;
using Clients.UpdateSystem.Interfaces;

namespace App.Services.Updater
{
    public class UpdaterService : IUpdaterService
    {
        public const string ComponentsServiceName = "Services.ComponentsUpdater";
        public const string UpdaterServiceName = "Services.Updater";

        private readonly IUpdaterPathService _updaterPathService;
        private readonly ICmdService _cmdService;

        public UpdaterService(IUpdaterPathService updaterPathService, ICmdService cmdService)
        {
            _updaterPathService = updaterPathService;
            _cmdService = cmdService;
        }

        public string GetInstallVersionServiceUpdater()
        {
            if (!File.Exists(_updaterPathService.UpdaterExePath)) return null;

            return FileVersionInfo.GetVersionInfo(_updaterPathService.UpdaterExePath).FileVersion;
        }

        public void KillAndDeleteProcess(string exePath)
        {
            foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exePath)))
            {
                if (string.Equals(process.MainModule?.FileName, Path.GetFullPath(exePath), StringComparison.OrdinalIgnoreCase))
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }

            if (File.Exists(exePath)) File.Delete(exePath);
        }

        public void KillAndDeleteUpdaterProcess()
        {
            if (File.Exists(_updaterPathService.UpdaterExePath))
            {
                _cmdService.RunUninstallService(_updaterPathService.UpdaterExePath);
            }

            KillAndDeleteProcess(_updaterPathService.UpdaterExePath);
        }

        public void CreateAllNeedFolders()
        {
            Directory.CreateDirectory(_updaterPathService.ServiceFolderPath);
            Directory.CreateDirectory(_updaterPathService.ServiceLogsFolderPath);
            Directory.CreateDirectory(Path.GetDirectoryName(_updaterPathService.TempUpdaterPackagesZipPath));
        }

        public void LoadUpdaterPackagesZip(IComponentClient componentClient)
        {
            componentClient.DownloadUpdaterPackages(_updaterPathService.TempUpdaterPackagesZipPath);
        }

        public void LoadUpdaterExe(IComponentClient componentClient)
        {
            componentClient.DownloadUpdater(_updaterPathService.UpdaterExePath);
        }

        public void InstallAndRunUpdater()
        {
            _cmdService.RunInstallService(_updaterPathService.UpdaterExePath);
            _cmdService.RunStartService(UpdaterServiceName);
        }
    }
}
