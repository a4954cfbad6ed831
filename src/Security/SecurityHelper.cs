using System.Security.Principal;
namespace FenteNor.Cafe.Security
{
    public class SecurityHelper
    {
        /// <summary>
        /// Under UAC an unelevated administrator is not in the role, so this reports false.
        /// </summary>
        public static bool HasAdministratorPrivileges
        {
            get
            {
                System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);
                if (principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
                    return true;
                //
                return false;
            }
        }
    }
}
