namespace App.Interfaces
{
    public interface IWindowsServiceService
    {
        void InstallWindowsServices(string key);

        void DeleteWindowsServices(string key);
    }
}
