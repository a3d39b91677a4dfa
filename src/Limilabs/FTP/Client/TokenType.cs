/*
 * Defines two token kinds, Month and Number, with fixed numeric values.
 */
namespace Limilabs.FTP.Client
{
	internal enum TokenType
	{
		Month = 0,
		Number = 1,
	}
}
