using System.IO;
using App.Interfaces;

namespace App.Services
{
    public class UpdaterPathService : IUpdaterPathService
    {
        public UpdaterPathService(string serviceFolderPath)
        {
            ServiceFolderPath = serviceFolderPath;
        }

        public string ServiceFolderPath { get; }

        public string ServiceLogsFolderPath => Path.Combine(ServiceFolderPath, "Logs");

        public string TempUpdaterPackagesZipPath => Path.Combine(ServiceFolderPath, "Temp", "UpdaterPackages.zip");

        public string UpdaterExePath => Path.Combine(ServiceFolderPath, "Services.Updater.exe");

        public string PluginsFolderPath => Path.Combine(ServiceFolderPath, "Plugins");

        public string WindowsServicesFolderPath => Path.Combine(ServiceFolderPath, "WindowsServices");
    }
}
