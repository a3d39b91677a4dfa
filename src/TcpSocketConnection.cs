/*
 * Wraps a TCP stream socket that connects to the endpoint given at construction and hands that
 * socket to the Connection base through GetSocket.
 */
using System;
using System.Net;
using System.Net.Sockets;

internal sealed class TcpSocketConnection : Connection
{
    private readonly IPEndPoint m_localEndPoint;
    private readonly Socket m_socket;

    public TcpSocketConnection(AddressFamily addressFamily, IPEndPoint localEndPoint)
    {
        m_localEndPoint = localEndPoint;
        m_socket = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
    }

    public override void SetTimeouts(TimeSpan sendTimeout, TimeSpan receiveTimeout)
    {
        // TimeSpans are cut to whole milliseconds, so 1.5 ms becomes 1; a value of 0 means the
        // socket has no timeout.
        m_socket.SendTimeout = (int)sendTimeout.TotalMilliseconds;
        m_socket.ReceiveTimeout = (int)receiveTimeout.TotalMilliseconds;
    }

    public override void Connect()
    {
        m_socket.Connect(m_localEndPoint);
    }

    public override void Disconnect()
    {
        if (m_socket != null)
            m_socket.Close();
    }

    protected override Socket GetSocket()
    {
        return m_socket;
    }
}
