/*
 * Checks the address classifiers, the keep-alive and liveness helpers on a real loopback
 * connection, the text of the active-mode commands, and the formatting of ReplyStatus.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Limilabs.FTP.Client;
using Xunit;

public class NetworkTests
{
    // These addresses are only classified or written into command text; nothing is sent to them.
    [Theory]
    [InlineData("10.1.2.3", true)]
    [InlineData("172.16.0.1", true)]
    [InlineData("172.31.255.254", true)]
    [InlineData("192.168.1.1", true)]
    [InlineData("127.0.0.1", true)]
    [InlineData("172.32.0.1", false)]
    [InlineData("::1", false)]
    public void PrivateAddressesAreRecognised(string address, bool isPrivate)
    {
        IPAddress ip = IPAddress.Parse(address);
        Assert.Equal(isPrivate, IpAddressHelper.IsPrivateAddress(ip));
        Assert.Equal(isPrivate, PrivateAddressChecker.IsPrivate(ip));
    }

    [Fact]
    public void KeepAliveIsSetAndALiveConnectionIsReportedAlive()
    {
        // Port 0 lets the operating system choose a free port, which is read back from
        // LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                // The client has already connected, so AcceptSocket returns the pending connection
                // at once.
                using (Socket server = listener.AcceptSocket())
                {
                    SocketHelper.SetKeepAlive(client.Client, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(5));
                    SocketExtensions.SetKeepAlive(server, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(5));

                    // GetSocketOption returns a boxed int, and any non-zero value means keep-alive
                    // is on.
                    Assert.NotEqual(0, (int)client.Client.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive));
                    Assert.NotEqual(0, (int)server.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive));
                    Assert.True(SocketHelper.IsConnected(client.Client));
                    Assert.True(SocketExtensions.IsSocketAlive(server));
                    // After the liveness check, the socket must still be in blocking mode.
                    Assert.True(client.Client.Blocking);
                }
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void ActiveModeCommandsCarryAddressAndPort()
    {
        // EPRT uses 1 for IPv4 and 2 for IPv6, with the address and port placed between pipe
        // delimiters.
        Assert.Equal("EPRT |1|192.0.2.10|2121|", new ActivePortCommand(IPAddress.Parse("192.0.2.10"), 2121).Value());
        Assert.Equal("EPRT |2|2001:DB8::1|2121|", new ActivePortCommand(IPAddress.Parse("2001:db8::1"), 2121).Value());
        Assert.Equal("PORT 192,0,2,10,8,74", new ActivePortIPv4Command(IPAddress.Parse("192.0.2.10"), 2122).Create());
    }

    [Fact]
    public void ReplyStatusKeepsCodeAndText()
    {
        ReplyStatus status = new ReplyStatus(550, "not found");

        Assert.Equal(550, status.GetCode());
        Assert.Equal("not found", status.GetMessage());
        // ToString fills the library's message template with the code and then the text.
        Assert.Equal(string.Format(Messages.amh(970813917), 550, "not found"), status.ToString());
    }
}
