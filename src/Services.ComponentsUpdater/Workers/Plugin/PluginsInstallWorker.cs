using System;
using Awesome.Worker.Base;
using Clients.UpdateSystem.Interfaces;
using App.Interfaces;
using Serilog;

namespace Services.ComponentsUpdater.Workers.Plugin
{
    internal sealed class PluginsInstallWorker : BaseWorker
    {
        private readonly IConfigurationService _configurationService;
        private readonly IPluginService _pluginService;

        public PluginsInstallWorker(IConfigurationService configurationService,
            IPluginService pluginService,
            IComponentClient componentClient,
            ILogger logger)
            : base(nameof(PluginsInstallWorker), configurationService.Get().WorkersConfig.UpdateComponentWorkers.ComponentInstallInterval, false, logger)
        {
            _configurationService = configurationService;
            _pluginService = pluginService;

            Elapsed();
            Start();
        }

        public override void Elapsed()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_configurationService.Get().IikoPluginsFolderPath)) return;

                _pluginService.InstallPlugins("korzh");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }
    }
}
