#region Using Directives

using System;
using System.Net;
using System.Net.Sockets;

#endregion

internal sealed class IpAddressHelper
{
    /// <summary>
    ///   Returns true if ip address is private.
    /// </summary>
    /// <param name = "ip">IP</param>
    /// <returns>
    ///   True or false
    /// </returns>
    public static bool IsPrivateAddress(IPAddress ip)
    {
        // Only IPv4 is classified. IPv6 always gives false.
        if (ip.AddressFamily != AddressFamily.InterNetwork)
            return false;

        byte[] bIP = ip.GetAddressBytes();
        if (bIP.Length != 4)
            return false;

        if (BitConverter.IsLittleEndian)
            Array.Reverse(bIP, 0, bIP.Length);

        uint uIP = BitConverter.ToUInt32(bIP, 0);

        return ((uIP & 0xFF000000) == 0x0A000000) ||
               ((uIP & 0xFFF00000) == 0xAC100000) ||
               ((uIP & 0xFFFF0000) == 0xC0A80000) ||
               ((uIP & 0xFFFF0000) == 0xA9FE0000) ||
               ((uIP & 0xFF000000) == 0x7F000000);
    }
}
