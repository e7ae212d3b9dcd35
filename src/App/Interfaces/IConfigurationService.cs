using App.Models;

namespace App.Interfaces
{
    public interface IConfigurationService
    {
        Configuration Get();
    }
}
