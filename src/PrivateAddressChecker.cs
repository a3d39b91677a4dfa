using System;
using System.Net;
using System.Net.Sockets;

internal class PrivateAddressChecker
{
    public static bool IsPrivate(IPAddress address)
    {
        if (address.AddressFamily != AddressFamily.InterNetwork)
        {
            return false;
        }
        byte[] addressBytes = address.GetAddressBytes();
        if (addressBytes.Length != 4)
        {
            return false;
        }
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(addressBytes, 0, addressBytes.Length);
        }
        uint num = BitConverter.ToUInt32(addressBytes, 0);
        return (num & 4278190080u) == 167772160u || (num & 4293918720u) == 2886729728u || (num & 4294901760u) == 3232235520u || (num & 4294901760u) == 2851995648u || (num & 4278190080u) == 2130706432u;
    }
}
