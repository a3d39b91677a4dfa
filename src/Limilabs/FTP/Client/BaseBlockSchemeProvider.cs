/*
 * Builds command text in two ways: the instance method prefixes non-empty content with "A", and
 * the static method maps each FtpHashType to its algorithm name, throwing
 * ArgumentOutOfRangeException for any other value.
 */
using System;
namespace Limilabs.FTP.Client
{
	internal class BaseBlockSchemeProvider
	{
		public string Create(string content)
		{
			ThrowIf.IsArgumentNullOrEmpty(content, "content");
			return "A" + content;
		}
		public static string Create(FtpHashType hashType)
		{
			switch (hashType)
			{
				case FtpHashType.CRC:
				{
					return "CRC";
				}
				case FtpHashType.MD5:
				{
					return "MD5";
				}
				case FtpHashType.SHA1:
				{
					return "SHA-1";
				}
				case FtpHashType.SHA256:
				{
					return "SHA-256";
				}
				case FtpHashType.SHA512:
				{
					return "SHA-512";
				}
			}
			throw new ArgumentOutOfRangeException();
		}
	}
}
