using Clients.UpdateSystem.Interfaces;

namespace App.Interfaces
{
    public interface IUpdaterService
    {
        string GetInstallVersionServiceUpdater();

        void KillAndDeleteProcess(string exePath);

        void KillAndDeleteUpdaterProcess();

        void CreateAllNeedFolders();

        void LoadUpdaterPackagesZip(IComponentClient componentClient);

        void LoadUpdaterExe(IComponentClient componentClient);

        void InstallAndRunUpdater();
    }
}
