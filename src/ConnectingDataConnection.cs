/*
 * Opens an outgoing TCP data connection to a fixed endpoint. The socket is created in the
 * constructor, Configure sets its timeouts, Connect blocks until connected, and GetSocket returns
 * that same socket for transfers.
 */
using System;
using System.Net;
using System.Net.Sockets;

internal class ConnectingDataConnection : DataConnection
{
    readonly IPEndPoint _endPoint;
    readonly Socket _socket;

    public ConnectingDataConnection(AddressFamily addressFamily, IPEndPoint endPoint)
    {
        _endPoint = endPoint;
        _socket = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
    }

    public override void Configure(TimeSpan sendTimeout, TimeSpan receiveTimeout)
    {
        // Timeouts are cast to whole milliseconds, so 1.5 seconds gives 1500.
        _socket.SendTimeout = (int)sendTimeout.TotalMilliseconds;
        _socket.ReceiveTimeout = (int)receiveTimeout.TotalMilliseconds;
    }

    public override void Connect()
    {
        _socket.Connect(_endPoint);
    }

    public override void Disconnect()
    {
        _socket?.Close();
    }

    protected override Socket GetSocket()
    {
        return _socket;
    }
}
