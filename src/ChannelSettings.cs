/*
 * Reads a service's port and timeout from appSettings, under the service name followed by " Port"
 * and " TimeOut".
 */
using System.Configuration;

namespace IxmeZo.Mseries.Utility.ServerUtil
{
    public class ChannelSettings
    {
        public static void GetAppServiceChannelSettings(string appServiceName, out int port, out int timeout)
        {
            // A missing key or a non-numeric value throws.
            port = int.Parse(ConfigurationManager.AppSettings[appServiceName + " Port"]);
            timeout = int.Parse(ConfigurationManager.AppSettings[appServiceName + " TimeOut"]);
        }
    }
}
