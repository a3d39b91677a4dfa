/*
 * Contract for turning a stream's contents into hash bytes.
 */
using System.IO;
namespace Limilabs.FTP.Client
{
	internal interface IHashComputer
	{
		byte[] Compute(Stream stream);
	}
}
