/*
 * Checks that NetUtil lists at least one address and only IPv4 ones, and that SecurityHelper
 * reports administrator rights exactly when the process runs as root.
 */
using System;
using System.Net;
using System.Net.Sockets;
using FenteNor.Cafe.Net;
using FenteNor.Cafe.Security;
using Xunit;

namespace FenteNor.Cafe.Tests
{
    public class NetAndSecurityTests
    {
        [Fact]
        public void IpAddressesAreTheMachinesIPv4Addresses()
        {
            Assert.NotEmpty(NetUtil.IpAddresses);
            Assert.All(NetUtil.IpAddresses, address => Assert.Equal(AddressFamily.InterNetwork, IPAddress.Parse(address).AddressFamily));
        }

        [Fact]
        public void RootHasAdministratorPrivileges()
        {
            Assert.Equal(Environment.UserName == "root", SecurityHelper.HasAdministratorPrivileges);
        }
    }
}
