using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

internal static class SocketHelper
{
    public static void SetKeepAlive(Socket socket, TimeSpan time, TimeSpan interval)
    {
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
        uint num = (uint)time.TotalMilliseconds;
        uint num2 = (uint)interval.TotalMilliseconds;
        int num3 = Marshal.SizeOf(typeof(uint));
        byte[] array = new byte[num3 * 3];
        BitConverter.GetBytes(num).CopyTo(array, 0);
        BitConverter.GetBytes(num).CopyTo(array, num3);
        BitConverter.GetBytes(num2).CopyTo(array, num3 * 2);
        socket.IOControl(IOControlCode.KeepAliveValues, array, null);
    }

    public static bool IsConnected(Socket socket)
    {
        bool blocking = socket.Blocking;
        bool result;
        try
        {
            byte[] buffer = new byte[0];
            socket.Blocking = false;
            socket.Send(buffer, 0, SocketFlags.None);
            result = true;
        }
        catch (SocketException ex)
        {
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
            socket.Blocking = blocking;
        }
        return result;
    }
}
