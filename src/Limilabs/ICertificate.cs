/*
 * Contract with two members: IsLicensePresent, and Load, which returns a string.
 */
namespace Limilabs
{
	internal interface ICertificate
	{
		bool IsLicensePresent();
		string Load();
	}
}
