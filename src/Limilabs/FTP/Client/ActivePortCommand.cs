/*
 * Builds the EPRT command text that announces a local address and port, giving address family 1
 * for IPv4 and 2 for IPv6.
 */
using System;
using System.Net;
using System.Net.Sockets;
namespace Limilabs.FTP.Client
{
	internal class ActivePortCommand
	{
		private readonly IPAddress _IPAddress;
		private readonly int _port;
		private bool IsIPv6
		{
			get
			{
				return this._IPAddress.AddressFamily == AddressFamily.InterNetworkV6;
			}
		}
		public ActivePortCommand(IPAddress ipAddress, int port)
		{
			this._IPAddress = ipAddress;
			this._port = port;
		}
		public string Value()
		{
			// The address is upper-cased, which changes only IPv6 hex letters; for example, IPv4
			// on port 5000 gives EPRT |1|address|5000|.
			return string.Format("EPRT |{0}|{1}|{2}|", new object[] { (this.IsIPv6 ? 2 : 1), this._IPAddress.ToString().ToUpperInvariant(), this._port });
		}
	}
}
