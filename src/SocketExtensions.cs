/*
 * Socket helpers: one turns on TCP keep-alive with a given idle time and probe interval through
 * the keep-alive control code, and the other probes whether a socket still accepts sends.
 */
#region Using Directives

using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

#endregion

internal static class SocketExtensions
{
    public static void SetKeepAlive(Socket socket, TimeSpan keepaliveTime, TimeSpan keepaliveInterval)
    {
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);

        // The durations are cast to whole milliseconds, so fractions are dropped.
        uint time = (uint)keepaliveTime.TotalMilliseconds;
        uint interval = (uint)keepaliveInterval.TotalMilliseconds;

        int size = Marshal.SizeOf(typeof(uint));

        // Three 4-byte unsigned integers in machine byte order: the time value fills the first
        // two, and the interval fills the third.
        var inOptionValues = new byte[size * 3]; // 4 * 3 = 12
        BitConverter.GetBytes(time).CopyTo(inOptionValues, 0);
        BitConverter.GetBytes(time).CopyTo(inOptionValues, size);
        BitConverter.GetBytes(interval).CopyTo(inOptionValues, size * 2);

        socket.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
    }

    public static bool IsSocketAlive(Socket socket)
    {
        // A zero-byte non-blocking send tests the connection, and the original blocking mode is
        // restored in finally whatever happens.
        bool blockingState = socket.Blocking;

        try
        {
            var tmp = new byte[0];
            socket.Blocking = false;
            socket.Send(tmp, 0, SocketFlags.None);

            // Success means alive. A SocketException counts as alive only for WSAEWOULDBLOCK, and
            // exceptions of any other type propagate.
            return true;
        }
        catch (SocketException e)
        {
            // 10035 == WSAEWOULDBLOCK
            if (e.NativeErrorCode.Equals(10035))
                return true;
            else
                return false;
        }
        finally
        {
            socket.Blocking = blockingState;
        }
    }
}
