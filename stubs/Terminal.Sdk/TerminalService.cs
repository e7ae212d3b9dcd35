// Stand-in for the outside library Terminal.Sdk (not served): the queue is a TCP server that sends one task a line.
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using Terminal.Sdk.Interfaces;

namespace Terminal.Sdk
{
    public class TerminalService : ITerminalService
    {
        private readonly string _host;
        private readonly int _port;
        private StreamReader _reader;

        public TerminalService(string host, int port)
        {
            _host = host;
            _port = port;
        }

        public async Task ConnectWithMqAsync()
        {
            var client = new TcpClient();
            await client.ConnectAsync(_host, _port);
            _reader = new StreamReader(client.GetStream());
        }

        public Task<string> ReceiveTaskAsync()
        {
            return _reader.ReadLineAsync();
        }
    }
}
