internal sealed class ResponseBytes
{
    private readonly Limilabs.FTP.Client.FtpResponse response;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResponseBytes"/> class.
    /// </summary>
    /// <param name="response">The response.</param>
    public ResponseBytes(Limilabs.FTP.Client.FtpResponse response)
    {
        this.response = response;
    }

    /// <summary>
    /// Gets the server msg as byte[]
    /// </summary>
    /// <returns>the bytes.</returns>
    public byte[] GetMessageBytes()
    {
        // The reply text is read as hex, so the message must consist of hex digits.
        return HexCodec.FromHexString(response.Message);
    }
}
