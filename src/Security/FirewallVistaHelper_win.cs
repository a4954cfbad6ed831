/*
 * Process-wide single instance, created by the static constructor, that wraps an INetFwPolicy2
 * firewall policy. HasFirewall reports whether that policy object is present, which FirewallHelper
 * checks before anything else.
 */
using NetFwTypeLib;

namespace FenteNor.Cafe.Security
{
    public partial class FirewallVistaHelper
    {
        private static FirewallVistaHelper instance;
        private INetFwPolicy2 fwPolicy2;
        //
        #region Singleton Instance

        public static FirewallVistaHelper Instance
        {
            get
            {
                return instance;
            }
        }
        static FirewallVistaHelper()
        {
            instance = new FirewallVistaHelper();
        }
        #endregion
        #region Private

        private INetFwPolicy2 FwPolicy2
        {
            get
            {
                return fwPolicy2;
            }
        }
        #endregion
        #region Public
        public bool HasFirewall
        {
            get
            {
                return (FwPolicy2 != null);
            }
        }
        #endregion
    }
}
