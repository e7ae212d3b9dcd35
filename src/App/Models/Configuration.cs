using System;

namespace App.Models
{
    public class Configuration
    {
        public string IikoPluginsFolderPath { get; set; }

        public string ServerUrl { get; set; }

        public string MqHost { get; set; }

        public int MqPort { get; set; }

        public WorkersConfig WorkersConfig { get; set; }
    }

    public class WorkersConfig
    {
        public UpdateServiceWorkersConfig UpdateServiceWorkers { get; set; }

        public UpdateComponentWorkersConfig UpdateComponentWorkers { get; set; }
    }

    public class UpdateServiceWorkersConfig
    {
        public TimeSpan ServiceUpdateInterval { get; set; }
    }

    public class UpdateComponentWorkersConfig
    {
        public TimeSpan ComponentLoadInterval { get; set; }

        public TimeSpan ComponentInstallInterval { get; set; }
    }
}
