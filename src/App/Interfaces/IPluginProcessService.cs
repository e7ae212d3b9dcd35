namespace App.Interfaces
{
    public interface IPluginProcessService
    {
        bool CheckAccessWin32ProcessInstances();
    }
}
