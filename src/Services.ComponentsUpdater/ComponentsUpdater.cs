using System;
using System.Reactive.Disposables;
using System.ServiceProcess;
using System.Threading.Tasks;
using Autofac;
using App.Extensions.Builder;
using App.Handlers;
using App.Helpers;
using App.Interfaces;
using App.Services.Updater;
using Serilog;
using Services.ComponentsUpdater.Workers;
using Services.ComponentsUpdater.Workers.Plugin;
using Services.ComponentsUpdater.Workers.WindowsService;
using Terminal.Sdk.Interfaces;

namespace Services.ComponentsUpdater
{
    public class ComponentsUpdater : ServiceBase
    {
        private readonly ContainerBuilder _builder;
        private IContainer _container;
        private ILogger _logger;
        private CompositeDisposable _disposables;
        private System.ComponentModel.IContainer components;

        public ComponentsUpdater()
        {
            InitializeComponent();

            _builder = ServicesContext.AddServices(new ContainerBuilder());

            _builder.RegisterType<UpdateServiceWorker>().AsSelf();
            _builder.RegisterType<OldLogsClearingWorker>().AsSelf();
            _builder.RegisterType<OldComponentsClearingWorker>().AsSelf();
            _builder.RegisterType<PluginsLoadWorker>().AsSelf();
            _builder.RegisterType<PluginsInstallWorker>().AsSelf();
            _builder.RegisterType<PluginsDeleteWorker>().AsSelf();
            _builder.RegisterType<WindowsServicesInstallWorker>().AsSelf();
            _builder.RegisterType<WindowsServicesDeleteWorker>().AsSelf();
        }

        protected override void OnStart(string[] args)
        {
            _container = _builder.Build();
            _logger = _container.Resolve<ILogger>();

            var pluginProcessService = _container.Resolve<IPluginProcessService>();
            var configurationService = _container.Resolve<IConfigurationService>();

            try
            {
                OldTlcHelper.SetOldTlc(_logger);

                _logger.Information("Starting...");

                _disposables = new CompositeDisposable
                {
                    _container.Resolve<UpdateServiceWorker>(),
                    _container.Resolve<OldLogsClearingWorker>(),
                    _container.Resolve<OldComponentsClearingWorker>(),
                    _container.Resolve<PluginsLoadWorker>(),
                    _container.Resolve<PluginsInstallWorker>(),
                    _container.Resolve<PluginsDeleteWorker>(),
                    _container.Resolve<WindowsServicesInstallWorker>(),
                    _container.Resolve<WindowsServicesDeleteWorker>()
                };

                try
                {
                    if (string.IsNullOrWhiteSpace(configurationService.Get()?.IikoPluginsFolderPath))
                    {
                        _logger.Warning(
                            "Actual Plugins installation path is different from standard one. Plugins installation is not available.");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, ex.Message);
                }

                try
                {
                    if (!pluginProcessService.CheckAccessWin32ProcessInstances())
                    {
                        _logger.Information("Component hot update not available.");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, ex.Message);
                }

                Task.Run(async () =>
                {
                    try
                    {
                        await _container.Resolve<ITerminalService>().ConnectWithMqAsync();

                        _ = _container.Resolve<TaskHandler>();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, ex.Message);
                    }
                });

                _logger.Information("{ServiceName} started.", nameof(ComponentsUpdater));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, ex.Message);
            }
        }

        protected override void OnStop()
        {
            _logger.Information("Stoping...");
            _disposables?.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CanHandlePowerEvent = true;
            this.CanHandleSessionChangeEvent = true;
            this.CanShutdown = true;
            this.ServiceName = UpdaterService.ComponentsServiceName;
        }
    }
}
