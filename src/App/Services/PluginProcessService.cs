using System;
using System.Management;
using App.Interfaces;

namespace App.Services
{
    public class PluginProcessService : IPluginProcessService
    {
        public bool CheckAccessWin32ProcessInstances()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT ProcessId FROM Win32_Process"))
                {
                    return searcher.Get().Count > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
