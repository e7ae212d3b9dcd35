using System;
using System.IO;
using Awesome.Worker.Base;
using App.Interfaces;
using Serilog;

namespace Services.ComponentsUpdater.Workers
{
    internal sealed class OldComponentsClearingWorker : BaseWorker
    {
        private readonly IUpdaterService _updaterService;
        private readonly ICmdService _cmdService;

        public OldComponentsClearingWorker(IUpdaterService updaterService, ICmdService cmdService, ILogger logger) : base(
            nameof(OldComponentsClearingWorker), TimeSpan.FromHours(1), false, logger)
        {
            _updaterService = updaterService;
            _cmdService = cmdService;

            Elapsed();
            Start();
        }

        public override void Elapsed()
        {
            try
            {
                RemovingSecondGenerationUpdateSystem("FpsPluginVersionControl");
                RemovingSecondGenerationUpdateSystem("PluginVersionControl");
                RemovingSecondGenerationUpdateSystem("SchoolPluginVersionControl");

                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.UniversalCommunicatorPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.IxtanoPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.ObneDexPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.BeInTouchPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.DeliveryCancel");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.SailPlayPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.CytezaPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.Quademex");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.AtolPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.AlroTra");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.FpsPlugin");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.NewPay");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.School");
                RemovingThirdGenerationUpdateSystem("Resto.Front.Api.SdkV7");
            }
            catch (DirectoryNotFoundException)
            {
                //ignored
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }

        private void RemovingThirdGenerationUpdateSystem(string name)
        {
            var folderPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "VersionControl",
                name);

            if (Directory.Exists(folderPath))
            {
                var updaterPath = Path.Combine(folderPath, "UpdaterService.exe");
                var updaterPluginPath = Path.Combine(folderPath, "PluginUpdater", "PluginUpdaterService.exe");

                _updaterService.KillAndDeleteProcess(updaterPluginPath);
                _cmdService.RunUninstallService(updaterPluginPath);

                _updaterService.KillAndDeleteProcess(updaterPath);
                _cmdService.RunUninstallService(updaterPath);

                try
                {
                    Directory.Delete(folderPath, true);

                    Logger.Information("The obsolete component {Name} has been removed.", name);
                }
                catch (IOException)
                {
                    //ignored
                }
            }
        }

        private void RemovingSecondGenerationUpdateSystem(string name)
        {
            var folderPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                name);

            if (Directory.Exists(folderPath))
            {
                var updaterPath = Path.Combine(folderPath, "UpdaterService.exe");
                var updaterPluginPath = Path.Combine(folderPath, "PluginUpdater", "PluginUpdaterService.exe");

                _updaterService.KillAndDeleteProcess(updaterPluginPath);
                _cmdService.RunUninstallService(updaterPluginPath);

                _updaterService.KillAndDeleteProcess(updaterPath);
                _cmdService.RunUninstallService(updaterPath);

                try
                {
                    Directory.Delete(folderPath, true);

                    Logger.Information("The obsolete component {Name} has been removed.", name);
                }
                catch (IOException)
                {
                    //ignored
                }
            }
        }
    }
}
