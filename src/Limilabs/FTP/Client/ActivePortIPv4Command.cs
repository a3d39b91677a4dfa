/*
 * Builds the FTP PORT command text for an IPv4 address and port, given as the four address bytes
 * followed by the port split into two bytes.
 */
using System.Net;
namespace Limilabs.FTP.Client
{
	internal class ActivePortIPv4Command
	{
		private readonly IPAddress _IPAddress;
		private readonly int _port;
		public ActivePortIPv4Command(IPAddress ipAddress, int port)
		{
			this._IPAddress = ipAddress;
			this._port = port;
		}
		public string Create()
		{
			// The port is split into a high and a low byte, so 2122 gives 8 and 74, because 8 *
			// 256 + 74 = 2122.
			int portHigh = this._port / 256;
			int portLow = this._port % 256;
			byte[] addressBytes = this._IPAddress.GetAddressBytes();
			return string.Format("PORT {0},{1},{2},{3},{4},{5}", new object[] { addressBytes[0], addressBytes[1], addressBytes[2], addressBytes[3], portHigh, portLow });
		}
	}
}
