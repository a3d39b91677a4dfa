/*
 * Contract for turning one listing line into an FtpItem, or into null.
 */
namespace Limilabs.FTP.Client
{
	internal interface IListingScanner
	{
		FtpItem Parse(string line);
	}
}
