using System;
using Awesome.Worker.Base;
using App.Interfaces;
using Serilog;

namespace Services.ComponentsUpdater.Workers.Plugin
{
    internal sealed class PluginsLoadWorker : BaseWorker
    {
        private readonly IPluginService _pluginService;

        public PluginsLoadWorker(IConfigurationService configurationService,
            IPluginService pluginService,
            ILogger logger)
            : base(
                nameof(PluginsLoadWorker),
                configurationService.Get().WorkersConfig.UpdateComponentWorkers.ComponentLoadInterval,
                false,
                logger)
        {
            _pluginService = pluginService;

            Elapsed();
            Start();
        }

        public override void Elapsed()
        {
            try
            {
                _pluginService.LoadPlugins("korzh");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }
    }
}
