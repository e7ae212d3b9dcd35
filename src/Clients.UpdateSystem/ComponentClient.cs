using System;
using System.Net;
using Clients.UpdateSystem.Interfaces;

namespace Clients.UpdateSystem
{
    public class ComponentClient : IComponentClient
    {
        private readonly string _serverUrl;

        public ComponentClient(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public string GetUpdaterVersion(string key)
        {
            return DownloadString($"{key}/updater-version.txt").Trim();
        }

        public void DownloadUpdaterPackages(string filePath)
        {
            DownloadFile("updater/packages.zip", filePath);
        }

        public void DownloadUpdater(string filePath)
        {
            DownloadFile("updater/Services.Updater.exe", filePath);
        }

        public string[] GetComponents(string key, string kind)
        {
            return DownloadString($"{key}/{kind}.txt").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void DownloadComponent(string key, string kind, string name, string filePath)
        {
            DownloadFile($"{key}/{kind}/{name}.zip", filePath);
        }

        private string DownloadString(string address)
        {
            using (var client = new WebClient { BaseAddress = _serverUrl })
            {
                return client.DownloadString(address);
            }
        }

        private void DownloadFile(string address, string filePath)
        {
            using (var client = new WebClient { BaseAddress = _serverUrl })
            {
                client.DownloadFile(address, filePath);
            }
        }
    }
}
