/*
 * Socket utilities. SetKeepAlive turns on TCP keep-alive and passes timing values through
 * IOControl, and IsConnected probes a socket by sending zero bytes in non-blocking mode.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

internal static class SocketHelper
{
    public static void SetKeepAlive(Socket socket, TimeSpan time, TimeSpan interval)
    {
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
        // Durations are cast to whole milliseconds as unsigned 32-bit values, so 2.5 seconds gives
        // 2500.
        uint timeMilliseconds = (uint)time.TotalMilliseconds;
        uint intervalMilliseconds = (uint)interval.TotalMilliseconds;
        int size = Marshal.SizeOf(typeof(uint));
        // The buffer holds three 32-bit values back to back in machine byte order.
        byte[] optionValues = new byte[size * 3];
        BitConverter.GetBytes(timeMilliseconds).CopyTo(optionValues, 0);
        BitConverter.GetBytes(timeMilliseconds).CopyTo(optionValues, size);
        BitConverter.GetBytes(intervalMilliseconds).CopyTo(optionValues, size * 2);
        socket.IOControl(IOControlCode.KeepAliveValues, optionValues, null);
    }

    public static bool IsConnected(Socket socket)
    {
        bool blocking = socket.Blocking;
        bool result;
        try
        {
            byte[] buffer = new byte[0];
            // Non-blocking mode lets the zero-byte send return at once instead of waiting.
            socket.Blocking = false;
            socket.Send(buffer, 0, SocketFlags.None);
            result = true;
        }
        catch (SocketException ex)
        {
            // Error 10035 still counts as connected. Any other SocketException means not
            // connected, while other exception types propagate to the caller.
            if (ex.NativeErrorCode.Equals(10035))
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        finally
        {
            // The caller's blocking mode is restored whether the probe succeeds or throws.
            socket.Blocking = blocking;
        }
        return result;
    }
}
