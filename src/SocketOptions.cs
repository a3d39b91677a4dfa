/*
 * Binds a socket to a fixed local address with ports taken from a port range, trying the range's
 * next port whenever the chosen one is already in use.
 */
#region Using Directives

using System;
using System.Net;
using System.Net.Sockets;
using Limilabs.FTP.Client;

#endregion

internal sealed class SocketOptions
{
    #region Fields

    private readonly IPAddress address;

    private readonly Range portRange;

    #endregion

    #region Methods

    public SocketOptions(IPAddress ipAddress, Range portRange)
    {
        this.address = ipAddress;
        this.portRange = portRange;
    }

    #endregion

    internal void BindWithRetry(Socket socket)
    {
        while (true)
        {
            try
            {
                // Each attempt asks the range for a new port and logs before and after binding.
                // Error 10048, address already in use, starts another attempt; any other socket
                // error propagates.
                var localendpoint = NextEndPoint();

                Limilabs.FTP.Log.Info(Messages.amh(970802217) + localendpoint);
                socket.Bind(localendpoint);
                Limilabs.FTP.Log.Info(Messages.amh(970802238) + localendpoint);

                break;
            }
            catch (SocketException se)
            {
                // 10048: Just pick another port and keep trying.
                if (se.ErrorCode != 10048)
                    throw;
            }
        }
    }

    private IPEndPoint NextEndPoint()
    {
        return new IPEndPoint(this.address, this.portRange.NextPort());
    }
}
