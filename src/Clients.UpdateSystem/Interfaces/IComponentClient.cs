namespace Clients.UpdateSystem.Interfaces
{
    public interface IComponentClient
    {
        string GetUpdaterVersion(string key);

        void DownloadUpdaterPackages(string filePath);

        void DownloadUpdater(string filePath);

        string[] GetComponents(string key, string kind);

        void DownloadComponent(string key, string kind, string name, string filePath);
    }
}
