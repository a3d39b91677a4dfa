/*
 * Contract for testing a bare name string rather than an FtpItem.
 */
namespace Limilabs.FTP.Client
{
	internal interface INameMatcher
	{
		bool Matches(string name);
	}
}
