using System;
using Awesome.Worker.Base;
using Clients.UpdateSystem.Interfaces;
using App.Interfaces;
using Serilog;

namespace Services.ComponentsUpdater.Workers.Plugin
{
    internal sealed class PluginsDeleteWorker : BaseWorker
    {
        private readonly IConfigurationService _configurationService;
        private readonly IPluginService _pluginService;

        public PluginsDeleteWorker(IConfigurationService configurationService,
            IPluginService pluginService,
            IComponentClient componentClient,
            ILogger logger)
            : base(nameof(PluginsDeleteWorker), TimeSpan.FromMinutes(1), false, logger)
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
                _pluginService.DeletePlugins("korzh");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }
    }
}
