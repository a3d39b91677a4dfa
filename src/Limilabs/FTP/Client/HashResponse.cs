/*
 * Turns an FTP reply into hash bytes by passing its whole Message to HexConverter.ToBytes.
 */
namespace Limilabs.FTP.Client
{
	internal class HashResponse
	{
		private readonly FtpResponse _response;
		public HashResponse(FtpResponse response)
		{
			this._response = response;
		}
		public byte[] GetHash()
		{
			return HexConverter.ToBytes(this._response.Message);
		}
	}
}
