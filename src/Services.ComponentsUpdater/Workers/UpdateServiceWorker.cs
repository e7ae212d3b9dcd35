using System;
using Awesome.Worker.Base;
using Clients.UpdateSystem.Interfaces;
using App.Interfaces;
using Serilog;
using App.Services.Updater;

namespace Services.ComponentsUpdater.Workers
{
    internal sealed class UpdateServiceWorker : BaseWorker
    {
        private readonly IComponentClient _componentClient;
        private readonly IUpdaterService _updaterService;
        private readonly IUpdaterPathService _updaterPathService;
        private readonly IZipArchiveService _zipArchiveService;
        private readonly IDateTimeService _dateTimeService;
        private DateTime _lastTimeServerCheck;
        private int _failServerCheckCount;

        public UpdateServiceWorker(IComponentClient componentClient,
            IConfigurationService configurationService,
            IUpdaterPathService updaterPathService,
            IZipArchiveService zipArchiveService,
            IDateTimeService dateTimeService,
            IUpdaterService updaterService,
            ILogger logger)
            : base(nameof(UpdateServiceWorker), configurationService.Get().WorkersConfig.UpdateServiceWorkers.ServiceUpdateInterval, false, logger)
        {
            _componentClient = componentClient;
            _updaterPathService = updaterPathService;
            _zipArchiveService = zipArchiveService;
            _dateTimeService = dateTimeService;
            _updaterService = updaterService;
            _lastTimeServerCheck = _dateTimeService.Now;
            _failServerCheckCount = 0;

            Start();
        }

        public override void Elapsed()
        {
            try
            {
                var lastVersion = GetActualVersion();
                var updaterCurrentVersion = _updaterService.GetInstallVersionServiceUpdater();

                if (string.IsNullOrWhiteSpace(lastVersion))
                {
                    return;
                }

                if (lastVersion != updaterCurrentVersion)
                {
                    _updaterService.KillAndDeleteUpdaterProcess();
                    _updaterService.CreateAllNeedFolders();
                    _updaterService.LoadUpdaterPackagesZip(_componentClient);
                    _zipArchiveService.Unzip(_updaterPathService.TempUpdaterPackagesZipPath, _updaterPathService.ServiceFolderPath);
                    _updaterService.LoadUpdaterExe(_componentClient);
                    _updaterService.InstallAndRunUpdater();

                    Logger.Information("{UpdaterServiceName} version {LastVersion} installed", UpdaterService.UpdaterServiceName, lastVersion);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                _updaterService.KillAndDeleteUpdaterProcess();
                Logger.Information(ex.Message);
            }
            catch (Exception ex)
            {
                _updaterService.KillAndDeleteUpdaterProcess();

                Logger.Error(ex, ex.Message);
            }
        }

        private string GetActualVersion()
        {
            var currentProgramVersion = "2.0.1.3";

            if (_lastTimeServerCheck.AddMinutes(30) >= _dateTimeService.Now) return currentProgramVersion;

            _lastTimeServerCheck = _dateTimeService.Now;

            var lastVersion = _componentClient.GetUpdaterVersion("korzh");

            if (string.IsNullOrWhiteSpace(lastVersion))
            {
                return lastVersion;
            }

            if (lastVersion == currentProgramVersion)
            {
                _failServerCheckCount = 0;

                return lastVersion;
            }

            _failServerCheckCount++;

            if (_failServerCheckCount > 6)
            {
                _failServerCheckCount = 0;

                Logger.Warning("The Component Update Service performed more than 6 checks for the latest version in a row. Probably the main update service is out of order. The update process will be initiated from the Component Update Service.");

                return lastVersion;
            }

            Logger.Information("Check #{FailServerCheckCount} was performed. Perhaps the main update service is not running.", _failServerCheckCount);

            return currentProgramVersion;
        }
    }
}
