namespace App.Interfaces
{
    public interface IFrontPathService
    {
        string SearchLogsFolder(IConfigurationService configurationService);
    }
}
