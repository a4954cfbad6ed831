namespace FenteNor.Cafe.Security
{
    public partial class FirewallXPSP2Helper
    {
        private static FirewallXPSP2Helper instance;
        private NetFwTypeLib.INetFwMgr fwMgr;
        //
        #region Singelton Instance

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
        /// <summary>
        /// Reads the current profile only; false when no manager is available.
        /// </summary>
        public bool IsFirewallEnabled
        {
            get
            {
                if (HasFirewall)
                    return FwMgr.LocalPolicy.CurrentProfile.FirewallEnabled;
                return false;
            }
        }
        #endregion
    }
}
