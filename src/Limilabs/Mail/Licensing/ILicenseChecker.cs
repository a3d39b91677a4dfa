/*
 * Contract for loading a license, reporting its path and LicenseStatus, and telling old trials
 * apart.
 */
namespace Limilabs.Mail.Licensing
{
	internal interface ILicenseChecker
	{
		LicenseStatus Load();
		string GetLicensePath();
		LicenseStatus GetLicenseStatus();
		bool IsOldTrial();
	}
}
