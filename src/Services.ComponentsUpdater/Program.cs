using System;
using System.ServiceProcess;

namespace Services.ComponentsUpdater
{
    internal static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            ServiceBase[] servicesToRun = new ServiceBase[]
            {
                new ComponentsUpdater()
            };
            ServiceBase.Run(servicesToRun);
        }
    }
}
