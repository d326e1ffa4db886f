/*
 * Hosts one AppServerMgr instance as a .NET Remoting object over TCP. Main reads the port from
 * channel settings and applies the application's config file to remoting. It registers a
 * binary-formatted TCP channel named AppService only if the config did not already create one. It
 * then publishes the manager under "IAppServerMgr" and keeps the process alive indefinitely.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;

namespace IxmeZo.Mseries.AppServer
{
    public class Service
    {
        static private string channelName = "AppService";

        public static void Main(string[] args)
        {
            int localPortNum = -1;
            int defaultTimeOut = 0;
            AppServerMgr srv = new AppServerMgr();

            GetAppServiceValues(out localPortNum, out defaultTimeOut);

            string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            // An empty path stops startup before any remoting setup happens.
            if (configFile.Length == 0)
            {
                throw new System.Configuration.ConfigurationErrorsException("configuration file not found");
            }
            System.Runtime.Remoting.RemotingConfiguration.Configure(configFile, false);
            // Registering a second channel under an existing name throws, so a channel defined in
            // the config file takes precedence.
            if (System.Runtime.Remoting.Channels.ChannelServices.GetChannel(channelName) == null)
            {
                IDictionary properties = new Hashtable();
                properties["name"] = channelName;
                properties["port"] = localPortNum;
                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
                // Low limits which types the server formatter will deserialize from incoming
                // calls.
                serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
                TcpChannel channel = new TcpChannel(properties, clientProvider, serverProvider);
                System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(channel, false);
            }
            RemotingServices.Marshal(srv, "IAppServerMgr");

            Console.WriteLine(String.Format("{0} running on TCP port {1}...", Environment.CommandLine, localPortNum));
            // Exiting Main would end the process and unpublish the object, so the thread sleeps an
            // hour per iteration.
            while (true)
            {
                System.Threading.Thread.Sleep(3600000);
            }
        }

        static void GetAppServiceValues(out int port, out int timeout)
        {
            string appServiceName = "IxmeZo AppService";
            // Both out values are filled by the utility, looked up by this service name.
            Utility.ServerUtil.ChannelSettings.GetAppServiceChannelSettings(appServiceName, out port, out timeout);
        }
    }
}
