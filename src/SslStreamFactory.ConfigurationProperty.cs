/*
 * Creates an SslStream whose certificate callbacks come from the current SSLConfiguration, then
 * authenticates it as a client using that configuration's host, certificates, protocols and
 * revocation setting.
 */
using System.IO;
using System.Net.Security;
using Limilabs.FTP.Client;

internal partial class SslStreamFactory
{
    /// <summary>
    /// This must be set before Create or Authenticate, because both read its members directly.
    /// </summary>
    public SSLConfiguration Configuration
    {
        get
        {
            return configuration;
        }
        set
        {
            configuration = value;
        }
    }

    public SslStream Create(Stream stream)
    {
        // Passing false means that disposing the SslStream also closes the wrapped stream.
        return new SslStream(stream, false, Configuration.ValidateRemoteCertificate, Configuration.SelectLocalCertificate);
    }

    public void Authenticate(SslStream stream)
    {
        stream.AuthenticateAsClient(Configuration.TargetHost, Configuration.ClientCertificates, Configuration.EnabledSslProtocols, Configuration.CheckCertificateRevocation);
    }
}
