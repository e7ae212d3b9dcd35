using System.IO;
using System.Reflection;
using App.Handlers;
using App.Interfaces;
using App.Services;
using Autofac;
using Clients.UpdateSystem;
using Clients.UpdateSystem.Interfaces;
using Serilog;
using Terminal.Sdk;
using Terminal.Sdk.Interfaces;

namespace App.Extensions.Builder
{
    public static class ServicesContext
    {
        public static ContainerBuilder AddServices(ContainerBuilder builder)
        {
            var updaterPathService = new UpdaterPathService(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            var logPath = Path.Combine(updaterPathService.ServiceLogsFolderPath, $"{Assembly.GetEntryAssembly().GetName().Name}-.log");

            builder.RegisterInstance(updaterPathService).As<IUpdaterPathService>();
            builder.Register(c => new LoggerConfiguration().WriteTo.File(logPath, rollingInterval: RollingInterval.Day).CreateLogger())
                .As<ILogger>().SingleInstance();
            builder.RegisterAssemblyTypes(typeof(ServicesContext).Assembly)
                .Where(type => type.Name.EndsWith("Service") && type != typeof(UpdaterPathService))
                .AsImplementedInterfaces()
                .SingleInstance();
            builder.Register(c => new ComponentClient(c.Resolve<IConfigurationService>().Get().ServerUrl))
                .As<IComponentClient>().SingleInstance();
            builder.Register(c =>
                {
                    var configuration = c.Resolve<IConfigurationService>().Get();

                    return new TerminalService(configuration.MqHost, configuration.MqPort);
                })
                .As<ITerminalService>().SingleInstance();
            builder.RegisterType<TaskHandler>().AsSelf().SingleInstance();

            return builder;
        }
    }
}
