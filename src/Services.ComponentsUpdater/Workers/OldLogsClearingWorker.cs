using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Awesome.Worker.Base;
using App.Interfaces;
using Serilog;

namespace Services.ComponentsUpdater.Workers
{
    internal sealed class OldLogsClearingWorker : BaseWorker
    {
        private readonly IConfigurationService _configurationService;
        private readonly IUpdaterPathService _updaterPathService;
        private readonly IFrontPathService _frontPathService;

        public OldLogsClearingWorker(IConfigurationService configurationService,
            IUpdaterPathService updaterPathService,
            IFrontPathService frontPathService,
            ILogger logger)
            : base(nameof(OldLogsClearingWorker), TimeSpan.FromHours(1), false, logger)
        {
            _configurationService = configurationService;
            _updaterPathService = updaterPathService;
            _frontPathService = frontPathService;

            Elapsed();
            Start();
        }

        public override void Elapsed()
        {
            try
            {
                var logsForRemoving = new List<string>();
                logsForRemoving.AddRange(FindOldFiles(_updaterPathService.ServiceLogsFolderPath, "SetUp"));
                logsForRemoving.AddRange(FindOldFiles(_updaterPathService.ServiceLogsFolderPath, "Services.ComponentsUpdater"));
                logsForRemoving.AddRange(FindOldFiles(_updaterPathService.ServiceLogsFolderPath, "Services.Updater"));
                logsForRemoving.AddRange(FindOldFiles(_frontPathService.SearchLogsFolder(_configurationService), "plugin"));

                DeleteFiles(logsForRemoving);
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

        private void DeleteFiles(IEnumerable<string> filePaths)
        {
            foreach (var filePath in filePaths)
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        var creationTime = File.GetLastWriteTime(filePath);

                        File.Delete(filePath);

                        Logger.Information("When deleting old files, {Path} with creation date {CreationTime} was deleted.",
                            filePath,
                            creationTime);
                    }
                    catch (IOException)
                    {
                        Logger.Information("Failed to delete file {Path}. Will be removed later.", filePath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, ex.Message);
                    }
                }
            }
        }

        private IEnumerable<string> FindOldFiles(string folderPath, string searchSubString)
        {
            if (string.IsNullOrWhiteSpace(folderPath)) return Enumerable.Empty<string>();

            if (Directory.Exists(folderPath))
            {
                var dateLimit = DateTime.Now.AddDays(-30);
                var maskedSubString = $"*{searchSubString}*";

                var directory = new DirectoryInfo(folderPath);

                return directory
                    .GetFiles(maskedSubString)
                    .Where(item => item.LastWriteTime < dateLimit)
                    .Select(item => item.FullName);
            }

            return Enumerable.Empty<string>();
        }
    }
}
