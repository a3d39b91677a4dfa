/*
 * Creates client SSL streams and runs their handshake from an SSL configuration that must be set
 * through SetConfiguration first.
 */
#region Using Directives

using System.Net.Security;
using System.Net.Sockets;
using System.IO;

#endregion

internal sealed partial class SslStreamFactory
{
    #region Fields

    private Limilabs.FTP.Client.SSLConfiguration configuration;

    #endregion

    #region Methods

    /// <summary>
    ///   SSL configuration.
    /// </summary>
    /// <value> The SSL configuration. </value>
    public Limilabs.FTP.Client.SSLConfiguration GetConfiguration()
    {
        return configuration;
    }

    public void SetConfiguration(Limilabs.FTP.Client.SSLConfiguration value)
    {
        this.configuration = value;
    }

    /// <summary>
    /// Creates new SSL stream which uses the SSL/TLS settings.
    /// </summary>
    /// <param name="outerStream"></param>
    /// <returns></returns>
    public SslStream CreateSslStream(Stream outerStream)
    {
        // The stream closes the outer stream along with itself, since leaveInnerStreamOpen is
        // false, and certificate validation and client certificate selection go to the
        // configuration's callbacks.
        var stream = new ClosingSslStream(outerStream, false, GetConfiguration().ValidateRemoteCertificate, GetConfiguration().SelectLocalCertificate);

        return stream;
    }

    public void AuthenticateClient(SslStream stream)
    {
        // Performs the client handshake synchronously with the configured target host, client
        // certificates, protocols and revocation setting. A null configuration gives a
        // NullReferenceException here and in CreateSslStream.
        stream.AuthenticateAsClient(GetConfiguration().TargetHost,
                                    GetConfiguration().ClientCertificates,
                                    GetConfiguration().EnabledSslProtocols,
                                    GetConfiguration().CheckCertificateRevocation);
    }

    #endregion
}
