/*
 * Contract for deciding whether a listed FtpItem is selected.
 */
namespace Limilabs.FTP.Client
{
	internal interface IFileMatcher
	{
		bool Matches(FtpItem item);
	}
}
