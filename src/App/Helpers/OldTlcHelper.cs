using System.Net;
using Serilog;

namespace App.Helpers
{
    public static class OldTlcHelper
    {
        public static void SetOldTlc(ILogger logger)
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            logger.Information("Security protocols: {SecurityProtocol}", ServicePointManager.SecurityProtocol);
        }
    }
}
