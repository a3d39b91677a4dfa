/*
 * Contract for anything that can supply a PublicKey on request.
 */
namespace Limilabs
{
	internal interface IPublicKeyProvider
	{
		PublicKey GetPublicKey();
	}
}
