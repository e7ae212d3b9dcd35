using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using App.Interfaces;
using Serilog;

namespace App.Services
{
    public class CmdService : ICmdService
    {
        private readonly ILogger _logger;

        public CmdService(ILogger logger)
        {
            _logger = logger;
        }

        // Run from the exe's folder with its file name: Mono's installutil takes a first argument that starts with '/' for an option.
        public void RunInstallService(string exePath)
        {
            Run(InstallUtilPath, $"\"{Path.GetFileName(exePath)}\"", Path.GetDirectoryName(exePath));
        }

        public void RunUninstallService(string exePath)
        {
            Run(InstallUtilPath, $"/u \"{exePath}\"", "");
        }

        public void RunStartService(string name)
        {
            Run("sc", $"start \"{name}\"", "");
        }

        private static string InstallUtilPath => Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "installutil.exe");

        private void Run(string fileName, string arguments, string workingDirectory)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, CreateNoWindow = true, WorkingDirectory = workingDirectory };

            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();

                _logger.Information("{Command:l} exited with code {ExitCode}", $"{fileName} {arguments}", process.ExitCode);
            }
        }
    }
}
