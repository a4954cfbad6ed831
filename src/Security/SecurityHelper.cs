/*
 * Tells whether the current Windows identity is in the built-in Administrators role, building a
 * fresh identity and principal on each read.
 */
using System.Security.Principal;
namespace FenteNor.Cafe.Security
{
    public class SecurityHelper
    {
        public static bool HasAdministratorPrivileges
        {
            get
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                    return true;
                //
                return false;
            }
        }
    }
}
