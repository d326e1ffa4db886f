/*
 * Launches the server under mono, waits for its startup line, then calls the published
 * AppServerMgr through a TCP remoting proxy.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Xunit;

namespace IxmeZo.Mseries.AppServer
{
    public class ServiceTest
    {
        [Fact]
        public void ServesAppServerMgrOnConfiguredPort()
        {
            Process server = Process.Start(new ProcessStartInfo("mono", "AppServer.exe")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            });
            try
            {
                // ReadLine blocks until the server prints, so connecting only starts once it is
                // listening.
                Assert.EndsWith("running on TCP port 8085...", server.StandardOutput.ReadLine());
                ChannelServices.RegisterChannel(new TcpChannel(), false);
                // No network traffic happens until the ToString call below.
                object mgr = Activator.GetObject(typeof(AppServerMgr), "tcp://localhost:8085/IAppServerMgr");
                Assert.Equal(typeof(AppServerMgr).FullName, mgr.ToString());
                // Sending a local MarshalByRefObject to the server must fail.
                Assert.Throws<System.Security.SecurityException>(() => mgr.Equals(new AppServerMgr()));
            }
            finally
            {
                // Runs even when an assertion fails, so the server never outlives the test.
                server.Kill();
            }
        }
    }
}
