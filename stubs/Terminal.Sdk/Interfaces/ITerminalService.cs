// Stand-in for the outside library Terminal.Sdk (not served): the terminal's link to the message queue.
using System.Threading.Tasks;

namespace Terminal.Sdk.Interfaces
{
    public interface ITerminalService
    {
        Task ConnectWithMqAsync();

        Task<string> ReceiveTaskAsync();
    }
}
