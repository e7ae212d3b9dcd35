namespace App.Interfaces
{
    public interface IPluginService
    {
        void LoadPlugins(string key);

        void InstallPlugins(string key);

        void DeletePlugins(string key);
    }
}
