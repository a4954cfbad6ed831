using System;
using NetFwTypeLib;
using FenteNor.Cafe.Logging;

namespace FenteNor.Cafe.Security
{
    public partial class FirewallVistaHelper
    {
        /// <summary>
        /// Without the rule-based firewall API, as on XP, the policy stays null and HasFirewall false.
        /// </summary>
        private FirewallVistaHelper()
        {
            try
            {
                fwPolicy2 = new NetFwPolicy2();
            }
            catch (Exception x)
            {
                Log.Write(x);
            }
        }
        public void RemoveRule(string name)
        {
            FwPolicy2.Rules.Remove(name);
        }
    }
}
