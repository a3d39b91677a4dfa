/*
 * Waits for the other side to open a data connection. The constructor binds a TCP listener to the
 * given address within the port range and starts listening, and GetPort reports the port actually
 * bound. Connect starts an accept without blocking, and GetSocket waits for that accept to finish
 * and returns the accepted socket. Connect must run before GetSocket, because GetSocket reads the
 * accept result that Connect stores.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Limilabs.FTP.Client;

internal class ListeningDataConnection : DataConnection
{
    readonly Socket _listener;
    Socket _accepted;
    IAsyncResult _acceptResult;

    public ListeningDataConnection(IPAddress address, Range portRange)
    {
        _listener = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        new SocketOptions(address, portRange).BindWithRetry(_listener);
        // The backlog of one means a single incoming connection is expected.
        _listener.Listen(1);
    }

    public int GetPort()
    {
        return ((IPEndPoint)_listener.LocalEndPoint).Port;
    }

    public override void Configure(TimeSpan sendTimeout, TimeSpan receiveTimeout)
    {
        _listener.SendTimeout = (int)sendTimeout.TotalMilliseconds;
        _listener.ReceiveTimeout = (int)receiveTimeout.TotalMilliseconds;
    }

    public override void Connect()
    {
        // Returns at once; the wait happens later in GetSocket.
        _acceptResult = _listener.BeginAccept(null, null);
    }

    public override void Disconnect()
    {
        _accepted?.Close();
        _listener.Close();
    }

    protected override Socket GetSocket()
    {
        WaitForConnection();
        _accepted = _listener.EndAccept(_acceptResult);
        return _accepted;
    }

    private void WaitForConnection()
    {
        // Waits at most ReceiveTimeout milliseconds, so a 30 second timeout from Configure gives
        // 30000; if the wait times out, an FtpException naming the local endpoint is thrown.
        if (WaitHandle.WaitAny(new WaitHandle[1] { _acceptResult.AsyncWaitHandle }, _listener.ReceiveTimeout) == WaitHandle.WaitTimeout)
        {
            throw new FtpException(_____0._0(""), _listener.LocalEndPoint);
        }
    }
}
