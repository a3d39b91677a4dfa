namespace Limilabs.FTP.Client
{
	internal enum ITokenType
	{
		Month = 0,
		Number = 1,
	}
}
