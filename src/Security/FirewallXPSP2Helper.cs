/*
 * Process-wide single instance wrapping the COM firewall manager. The private constructor tries to
 * create the manager and logs any failure, leaving it null. HasFirewall and IsFirewallEnabled then
 * both report false, which is how FirewallHelper knows to skip this path. The removal methods go
 * straight to the current profile and rely on the caller having checked HasFirewall.
 */
using System;
using FenteNor.Cafe.Logging;

namespace FenteNor.Cafe.Security
{
    public partial class FirewallXPSP2Helper
    {
        private static FirewallXPSP2Helper instance;
        private NetFwTypeLib.INetFwMgr fwMgr;
        //
        #region Singleton Instance

        public static FirewallXPSP2Helper Instance
        {
            get
            {
                return instance;
            }
        }
        static FirewallXPSP2Helper()
        {
            instance = new FirewallXPSP2Helper();
        }
        private FirewallXPSP2Helper()
        {
            try
            {
                fwMgr = new NetFwTypeLib.NetFwMgr();
            }
            catch (Exception x)
            {
                Log.Write(x);
            }
        }
        #endregion
        #region Private

        private NetFwTypeLib.INetFwMgr FwMgr
        {
            get
            {
                return fwMgr;
            }
        }
        #endregion
        #region Public
        public bool HasFirewall
        {
            get
            {
                return (FwMgr != null);
            }
        }
        public bool IsFirewallEnabled
        {
            get
            {
                if (HasFirewall)
                    return FwMgr.LocalPolicy.CurrentProfile.FirewallEnabled;
                return false;
            }
        }
        public void RemovePortException(int localPort, NetFwTypeLib.NET_FW_IP_PROTOCOL_ protocol)
        {
            // Affects only the current profile's globally opened port for the given protocol.
            FwMgr.LocalPolicy.CurrentProfile.GloballyOpenPorts.Remove(localPort, protocol);
        }
        public void RemoveApplication(string fileFullName)
        {
            FwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Remove(fileFullName);
        }
        #endregion
    }
}
