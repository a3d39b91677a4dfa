/*
 * Tests whether an IPv4 address falls inside one of five fixed prefix ranges. Any other address
 * family returns false.
 */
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
            // Reversing gives big-endian order, so the first octet becomes the most significant
            // byte: a.b.c.d reads as a*16777216 + b*65536 + c*256 + d.
            Array.Reverse(addressBytes, 0, addressBytes.Length);
        }
        uint addressValue = BitConverter.ToUInt32(addressBytes, 0);
        // Each test masks off the host bits and compares the remaining prefix to a network value,
        // and any match returns true.
        return (addressValue & 4278190080u) == 167772160u || (addressValue & 4293918720u) == 2886729728u || (addressValue & 4294901760u) == 3232235520u || (addressValue & 4294901760u) == 2851995648u || (addressValue & 4278190080u) == 2130706432u;
    }
}
