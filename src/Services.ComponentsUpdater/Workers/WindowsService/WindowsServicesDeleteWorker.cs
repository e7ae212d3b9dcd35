using System;
using Awesome.Worker.Base;
using Clients.UpdateSystem.Interfaces;
using App.Interfaces;
using Serilog;

namespace Services.ComponentsUpdater.Workers.WindowsService
{
    internal sealed class WindowsServicesDeleteWorker : BaseWorker
    {
        private readonly IWindowsServiceService _windowsServiceService;

        public WindowsServicesDeleteWorker(IWindowsServiceService windowsServiceService,
            IComponentClient componentClient,
            ILogger logger)
            : base(nameof(WindowsServicesDeleteWorker), TimeSpan.FromMinutes(30), false, logger)
        {
            _windowsServiceService = windowsServiceService;

            Elapsed();
            Start();
        }

        public override void Elapsed()
        {
            try
            {
                _windowsServiceService.DeleteWindowsServices("korzh");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }
    }
}
