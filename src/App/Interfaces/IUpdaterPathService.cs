namespace App.Interfaces
{
    public interface IUpdaterPathService
    {
        string ServiceFolderPath { get; }

        string ServiceLogsFolderPath { get; }

        string TempUpdaterPackagesZipPath { get; }

        string UpdaterExePath { get; }

        string PluginsFolderPath { get; }

        string WindowsServicesFolderPath { get; }
    }
}
