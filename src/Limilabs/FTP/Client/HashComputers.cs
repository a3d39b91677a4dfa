/*
 * Provides one IHashComputer per algorithm, each hashing the stream from its current position to
 * its end. The CRC result is four bytes with the most significant first on little-endian machines;
 * the others come from the framework's hash classes.
 */
using System.IO;
using System.Security.Cryptography;
namespace Limilabs.FTP.Client
{
	internal class CrcHashComputer : IHashComputer
	{
		public byte[] Compute(Stream stream)
		{
			return new CRC().Get(stream);
		}
	}
	internal class Md5HashComputer : IHashComputer
	{
		public byte[] Compute(Stream stream)
		{
			return MD5.Create().ComputeHash(stream);
		}
	}
	internal class Sha1HashComputer : IHashComputer
	{
		public byte[] Compute(Stream stream)
		{
			return SHA1.Create().ComputeHash(stream);
		}
	}
	internal class Sha256HashComputer : IHashComputer
	{
		public byte[] Compute(Stream stream)
		{
			return SHA256.Create().ComputeHash(stream);
		}
	}
	internal class Sha512HashComputer : IHashComputer
	{
		public byte[] Compute(Stream stream)
		{
			return SHA512.Create().ComputeHash(stream);
		}
	}
}
