/*
 * Attaches a certificate check to a TcpTextClient, but only when a type named through Messages.amh
 * resolves at runtime.
 */
using System;
using System.Net.Security;
using Limilabs.FTP.Client;

internal sealed class CertificateValidationHelper
{
	public static bool IsFeatureAvailable()
	{
		return Type.GetType(Messages.amh(970816963)) != null;
	}

	public static string StripSuffix(string text)
	{
		if (text.EndsWith(Messages.amh(970806395)))
		{
			// Removes the last two characters whenever the suffix matches.
			return text.Substring(0, text.Length - 2);
		}
		return text;
	}

	public static void HookCertificateValidation(TcpTextClient client)
	{
		if (!IsFeatureAvailable())
		{
			return;
		}
		client.ServerCertificateValidate += (sender, args) =>
		{
			// Accepts the certificate only when SSL policy reported no errors.
			args.IsValid = args.SslPolicyErrors == SslPolicyErrors.None;
		};
	}
}
