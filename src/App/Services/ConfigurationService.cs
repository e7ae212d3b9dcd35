using System.IO;
using App.Interfaces;
using App.Models;
using Newtonsoft.Json;

namespace App.Services
{
    public class ConfigurationService : IConfigurationService
    {
        private readonly IUpdaterPathService _updaterPathService;

        public ConfigurationService(IUpdaterPathService updaterPathService)
        {
            _updaterPathService = updaterPathService;
        }

        public Configuration Get()
        {
            var configPath = Path.Combine(_updaterPathService.ServiceFolderPath, "config.json");

            return JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(configPath));
        }
    }
}
