/// <summary>
/// Rewrites data in place, returning the same array; each byte is XORed with key[1], the prior
/// input byte plus 3 and a mask byte.
/// </summary>
internal static class ByteTransform
{
    public static byte[] Transform(byte[] key, byte[] data)
    {
        byte keyByte = key[1];
        int length = data.Length;
        byte previous = (byte)(length + 11 ^ keyByte + 7);
        uint state = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
        ushort bits = 0;
        for (int i = 0; i < length; i++)
        {
            if ((i & 1) == 0)
            {
                state = state * 214013u + 2531011u;
                bits = (ushort)(state >> 16);
            }

            byte mask = (byte)bits;
            // Even indices use the low byte of the 16-bit value, odd ones the high byte.
            bits >>= 8;
            byte current = data[i];
            data[i] = (byte)(current ^ keyByte ^ previous + 3 ^ mask);
            previous = current;
        }

        return data;
    }
}
