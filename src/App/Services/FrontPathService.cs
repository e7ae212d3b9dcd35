using System.IO;
using App.Interfaces;

namespace App.Services
{
    public class FrontPathService : IFrontPathService
    {
        public string SearchLogsFolder(IConfigurationService configurationService)
        {
            var pluginsFolderPath = configurationService.Get().IikoPluginsFolderPath;

            if (string.IsNullOrWhiteSpace(pluginsFolderPath)) return null;

            for (var folder = new DirectoryInfo(pluginsFolderPath); folder != null; folder = folder.Parent)
            {
                var logsFolderPath = Path.Combine(folder.FullName, "Logs");

                if (Directory.Exists(logsFolderPath)) return logsFolderPath;
            }

            return null;
        }
    }
}
