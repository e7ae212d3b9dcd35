using System;
using Awesome.Worker.Base;
using Clients.UpdateSystem.Interfaces;
using App.Interfaces;
using Serilog;

namespace Services.ComponentsUpdater.Workers.WindowsService
{
    internal sealed class WindowsServicesInstallWorker : BaseWorker
    {
        private readonly IWindowsServiceService _windowsServiceService;

        public WindowsServicesInstallWorker(IWindowsServiceService windowsServiceService,
            IComponentClient componentClient,
            ILogger logger)
            : base(nameof(WindowsServicesInstallWorker), TimeSpan.FromMinutes(30), false, logger)
        {
            _windowsServiceService = windowsServiceService;

            Elapsed();
            Start();
        }

        public override void Elapsed()
        {
            try
            {
                _windowsServiceService.InstallWindowsServices("korzh");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }
    }
}
