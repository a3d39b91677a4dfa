using System.Net;
namespace Limilabs.FTP.Client
{
	internal class ActivePortPasv
	{
		private readonly IPAddress _IPAddress;
		private readonly int _port;
		public ActivePortPasv(IPAddress ipAddress, int port)
		{
			this._IPAddress = ipAddress;
			this._port = port;
		}
		public string Create()
		{
			int num = this._port / 256;
			int num1 = this._port % 256;
			byte[] addressBytes = this._IPAddress.GetAddressBytes();
			return string.Format("PORT {0},{1},{2},{3},{4},{5}", new object[] { addressBytes[0], addressBytes[1], addressBytes[2], addressBytes[3], num, num1 });
		}
	}
}
