using System;
using System.Threading.Tasks;
using App.Interfaces;
using Serilog;
using Terminal.Sdk.Interfaces;

namespace App.Handlers
{
    public class TaskHandler
    {
        private readonly ITerminalService _terminalService;
        private readonly IPluginService _pluginService;
        private readonly IWindowsServiceService _windowsServiceService;
        private readonly ILogger _logger;

        public TaskHandler(ITerminalService terminalService,
            IPluginService pluginService,
            IWindowsServiceService windowsServiceService,
            ILogger logger)
        {
            _terminalService = terminalService;
            _pluginService = pluginService;
            _windowsServiceService = windowsServiceService;
            _logger = logger;

            Task.Run(ReceiveTasksAsync);
        }

        private async Task ReceiveTasksAsync()
        {
            try
            {
                string task;

                while ((task = await _terminalService.ReceiveTaskAsync()) != null)
                {
                    RunTask(task);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, ex.Message);

                _ = Task.Run(ReceiveTasksAsync);
            }
        }

        private void RunTask(string task)
        {
            try
            {
                _logger.Information("Task {Task} received", task);

                var parts = task.Split(' ');
                var key = parts.Length > 1 ? parts[1] : null;

                switch (parts[0])
                {
                    case "LoadPlugins":
                        _pluginService.LoadPlugins(key);
                        break;
                    case "InstallPlugins":
                        _pluginService.InstallPlugins(key);
                        break;
                    case "DeletePlugins":
                        _pluginService.DeletePlugins(key);
                        break;
                    case "InstallWindowsServices":
                        _windowsServiceService.InstallWindowsServices(key);
                        break;
                    case "DeleteWindowsServices":
                        _windowsServiceService.DeleteWindowsServices(key);
                        break;
                    default:
                        _logger.Warning("Unknown task {Task}", task);
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, ex.Message);
            }
        }
    }
}
