// Stand-in for NetFwTypeLib, the Windows Firewall's COM interop, which these machines lack: only the
// types and members the library's firewall helpers use, under the interop's names. The stand-in
// firewall is on, and each Remove writes one line on standard output naming what it removed.
using System;

namespace NetFwTypeLib
{
    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
    }

    public interface INetFwRules
    {
        void Remove(string Name);
    }

    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }

    public interface INetFwOpenPorts
    {
        void Remove(int Port, NET_FW_IP_PROTOCOL_ IpProtocol);
    }

    public interface INetFwAuthorizedApplications
    {
        void Remove(string imageFileName);
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; }
        INetFwOpenPorts GloballyOpenPorts { get; }
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    /// <summary>
    /// The rule-based (Vista) firewall policy.
    /// </summary>
    public class NetFwPolicy2 : INetFwPolicy2, INetFwRules
    {
        public INetFwRules Rules
        {
            get { return this; }
        }

        public void Remove(string Name)
        {
            Console.WriteLine("Firewall stand-in: removed rule '" + Name + "'");
        }
    }

    /// <summary>
    /// The XP SP2 firewall manager, whose local policy has one current profile.
    /// </summary>
    public class NetFwMgr : INetFwMgr, INetFwPolicy, INetFwProfile, INetFwOpenPorts, INetFwAuthorizedApplications
    {
        public INetFwPolicy LocalPolicy
        {
            get { return this; }
        }

        public INetFwProfile CurrentProfile
        {
            get { return this; }
        }

        public bool FirewallEnabled
        {
            get { return true; }
        }

        public INetFwOpenPorts GloballyOpenPorts
        {
            get { return this; }
        }

        public INetFwAuthorizedApplications AuthorizedApplications
        {
            get { return this; }
        }

        public void Remove(int Port, NET_FW_IP_PROTOCOL_ IpProtocol)
        {
            Console.WriteLine("Firewall stand-in: removed open port " + Port + " " + IpProtocol);
        }

        public void Remove(string imageFileName)
        {
            Console.WriteLine("Firewall stand-in: removed application '" + imageFileName + "'");
        }
    }
}
