/*
 * Removes firewall entries through whichever firewall interface is present. It prefers the
 * rule-based policy helper and falls back to the older manager only when the policy helper has no
 * policy object. Both helpers are process-wide singletons, captured once at construction.
 */
namespace FenteNor.Cafe.Security
{
    public class FirewallHelper
    {
        private FirewallVistaHelper firewallVistaHelper;
        private FirewallXPSP2Helper firewallXPSP2Helper;

        //
        public FirewallHelper()
        {
            firewallVistaHelper = FirewallVistaHelper.Instance;
            firewallXPSP2Helper = FirewallXPSP2Helper.Instance;
        }
        //
        public void RemovePortException(string name, int localPort)
        {
            // The policy helper removes by rule name; the fallback removes the TCP port, and only
            // while the firewall is enabled.
            if(firewallVistaHelper.HasFirewall)
                firewallVistaHelper.RemoveRule(name);
            else if(firewallXPSP2Helper.HasFirewall)
            {
                if(firewallXPSP2Helper.IsFirewallEnabled)
                    firewallXPSP2Helper.RemovePortException(localPort, NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
            }
        }
        public void RemoveApplication(string name, string fileFullName)
        {
            // Same choice as for ports: the policy helper removes by rule name, and the fallback
            // removes by application path.
            if(firewallVistaHelper.HasFirewall)
                firewallVistaHelper.RemoveRule(name);
            else if(firewallXPSP2Helper.HasFirewall)
            {
                if(firewallXPSP2Helper.IsFirewallEnabled)
                    firewallXPSP2Helper.RemoveApplication(fileFullName);
            }
        }
        #region Properties

        public FirewallXPSP2Helper FirewallXPSP2Helper
        {
            get
            {
                return firewallXPSP2Helper;
            }
        }
        public FirewallVistaHelper FirewallVistaHelper
        {
            get
            {
                return firewallVistaHelper;
            }
        }
        #endregion

    }
}
