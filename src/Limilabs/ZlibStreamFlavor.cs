/*
 * Three stream flavors, ZLIB, DEFLATE and GZIP, numbered 1950 to 1952.
 */
using System.Runtime.CompilerServices;
namespace Limilabs
{
	internal enum ZlibStreamFlavor
	{
		ZLIB = 1950,
		DEFLATE = 1951,
		GZIP = 1952,
	}
}
