namespace App.Interfaces
{
    public interface ICmdService
    {
        void RunInstallService(string exePath);

        void RunUninstallService(string exePath);

        void RunStartService(string name);
    }
}
