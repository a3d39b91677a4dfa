/*
 * Builds hash command text for a hash type fixed at construction. The algorithm name from the
 * private Create is followed directly by "ERA content" for a whole item, or by "ERB content
 * start-end" for a range. Empty content and non-positive lengths throw before any text is built.
 */
using System;
namespace Limilabs.FTP.Client
{
	internal class BlockSchemeProvider
	{
		private readonly FtpHashType _hashType;
		public BlockSchemeProvider(FtpHashType hashType)
		{
			this._hashType = hashType;
		}
		public string Create(string content)
		{
			ThrowIf.IsArgumentNullOrEmpty(content, "content");
			return string.Concat(this.Create(), "ERA ", content);
		}
		public string Create(string content, long from, long length)
		{
			ThrowIf.IsArgumentNullOrEmpty(content, "content");
			ThrowIf.IsTrue(length <= 0, "length");
			ThrowIf.IsTrue(length < 0, "length");
			// The end is from plus length, so MD5 with content a.bin, from 100 and length 50 gives
			// "MD5ERB a.bin 100-150".
			return string.Format("{0}ERB {1} {2}-{3}", new object[] { this.Create(), content, from, from + length });
		}
		private string Create()
		{
			string str;
			switch (this._hashType)
			{
				case FtpHashType.CRC:
				{
					str = "CRC";
					break;
				}
				case FtpHashType.MD5:
				{
					str = "MD5";
					break;
				}
				case FtpHashType.SHA1:
				{
					str = "SHA-1";
					break;
				}
				case FtpHashType.SHA256:
				{
					str = "SHA-256";
					break;
				}
				case FtpHashType.SHA512:
				{
					str = "SHA-512";
					break;
				}
				default:
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			return str;
		}
	}
}
