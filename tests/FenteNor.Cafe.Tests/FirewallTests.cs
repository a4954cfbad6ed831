/*
 * Checks the two firewall helpers by capturing what they print. Each test runs one removal call
 * inside Output, which swaps Console.Out for a string buffer, then asserts on the captured text.
 * FirewallHelper removes a rule by name, while FirewallXPSP2Helper is reached through its shared
 * Instance and removes by port and protocol or by program path.
 */
using System;
using System.IO;
using FenteNor.Cafe.Security;
using NetFwTypeLib;
using Xunit;

namespace FenteNor.Cafe.Tests
{
    /// <summary>
    /// Runs on the firewall stand-in in stubs/NetFwTypeLib, which names on standard output what it
    /// removed.
    /// </summary>
    public class FirewallTests
    {
        /// <summary>
        /// The previous writer is restored in finally, so an action that throws does not leave
        /// later console output captured. The buffer is read only after that restore.
        /// </summary>
        private static string Output(Action action)
        {
            TextWriter standardOutput = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(standardOutput);
            }
            return output.ToString();
        }

        [Fact]
        public void ExceptionsAreRemovedAsRulesOfTheRuleBasedFirewall()
        {
            FirewallHelper firewallHelper = new FirewallHelper();
            Assert.Contains("removed rule 'Cafe port'", Output(() => firewallHelper.RemovePortException("Cafe port", 8080)));
            Assert.Contains("removed rule 'Cafe program'", Output(() => firewallHelper.RemoveApplication("Cafe program", "/opt/cafe/Cafe.exe")));
        }

        [Fact]
        public void TheXPSP2FirewallRemovesPortsAndApplicationsFromItsCurrentProfile()
        {
            FirewallXPSP2Helper helper = FirewallXPSP2Helper.Instance;
            Assert.True(helper.IsFirewallEnabled);
            Assert.Contains("removed open port 8080 NET_FW_IP_PROTOCOL_TCP", Output(() => helper.RemovePortException(8080, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP)));
            Assert.Contains("removed application '/opt/cafe/Cafe.exe'", Output(() => helper.RemoveApplication("/opt/cafe/Cafe.exe")));
        }
    }
}
