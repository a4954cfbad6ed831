/*
 * Lists the local host's IPv4 addresses as strings, resolving its own host name through DNS again
 * on every access.
 */
using System.Collections.Generic;
using System.Net;
namespace FenteNor.Cafe.Net
{
    public static class NetUtil
    {
        public static IList<string> IpAddresses
        {
            get
            {
                IList<string> ipAddresses = new List<string>();
                // IPv6 and other address families are skipped, so the list can be empty.
                foreach (IPAddress ipAddress in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                    if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        ipAddresses.Add(ipAddress.ToString());
                return ipAddresses;
            }
        }
    }
}
