/*
 * Valid is 1 and the other nine values are errors; Error_Unknown is 0, so an unset LicenseStatus
 * reads as Error_Unknown.
 */
namespace Limilabs.Mail.Licensing
{
	internal enum LicenseStatus
	{
		Error_Unknown = 0,
		Valid = 1,
		Error_NotFound = 2,
		Error_PathAccessDenied = 3,
		Error_FileInvalid = 4,
		Error_FileExpired = 5,
		Error_FileReadAccessDenied = 6,
		Error_LicensedToProductInvalid = 7,
		Error_LicensedToProductExpired = 8,
		Error_LicenseInvalid = 9,
	}
}
