/// <summary>
/// Opens a listening TCP socket for a data connection where the remote side connects in, bound to
/// the given address with a port drawn from the given range. Calls are meant to run in order:
/// construct, read the port with GetLocalPort, start BeginAccept, then let AcceptSocket wait for
/// and finish the accept. The accepted socket is kept so Disconnect closes it along with the
/// listener.
/// </summary>
internal sealed class ActiveListener : Connection
{
    private readonly System.Net.Sockets.Socket listener;
    private System.Net.Sockets.Socket accepted;
    private System.IAsyncResult acceptResult;

    public ActiveListener(System.Net.IPAddress address, Limilabs.FTP.Client.Range portRange)
    {
        listener = new System.Net.Sockets.Socket(address.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
        new SocketOptions(address, portRange).BindWithRetry(listener);
        // A backlog of one, since only a single incoming connection is expected.
        listener.Listen(1);
    }

    /// <summary>
    /// Gets the port on which the server is listening for incoming connections.
    /// </summary>
    public int GetLocalPort()
    {
        return ((System.Net.IPEndPoint)listener.LocalEndPoint).Port;
    }

    /// <inheritdoc/>
    public override void SetTimeouts(System.TimeSpan sendTimeout, System.TimeSpan receiveTimeout)
    {
        listener.SendTimeout = (int)sendTimeout.TotalMilliseconds;
        // ReceiveTimeout also bounds how long WaitForConnection waits for the peer.
        listener.ReceiveTimeout = (int)receiveTimeout.TotalMilliseconds;
    }

    /// <inheritdoc/>
    public override void BeginAccept()
    {
        // Must run before AcceptSocket, which reads acceptResult.
        acceptResult = listener.BeginAccept(null, null);
    }

    public override void Disconnect()
    {
        accepted?.Close();
        listener.Close();
    }

    protected override System.Net.Sockets.Socket AcceptSocket()
    {
        WaitForConnection();
        accepted = listener.EndAccept(acceptResult);
        return accepted;
    }

    private void WaitForConnection()
    {
        // The wait is limited by ReceiveTimeout. When time runs out, the exception reports the local
        // endpoint.
        if (System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[1]
        {
            acceptResult.AsyncWaitHandle
        }, listener.ReceiveTimeout) == System.Threading.WaitHandle.WaitTimeout)
        {
            throw new Limilabs.FTP.Client.FtpException(Messages.amh(970802345), new object[1]
            {
                listener.LocalEndPoint
            });
        }
    }
}
