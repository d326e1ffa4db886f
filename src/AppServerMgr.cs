using System;

namespace IxmeZo.Mseries.AppServer
{
    public class AppServerMgr : MarshalByRefObject
    {
        // Main publishes the one instance for as long as the program runs: no lease.
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
