#region Using Directives

using System;

#endregion

/// <summary>
/// Utility methods for operations on byte arrays.
/// </summary>
internal sealed class ByteArrayUtils
{
    /// <summary>
    /// Returns true if given byte arrays are equal.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool AreEqual(byte[] a, byte[] b)
    {
        // The same reference, including two nulls, is equal. A single null is not.
        if (a == b)
            return true;
        if (a == null || b == null)
            return false;
        if (a.Length != b.Length)
            return false;
        for (int i = 0; i < a.Length; ++i)
        {
            if (a[i] != b[i])
                return false;
        }
        return true;
    }

    /// <summary>
    /// Returns concatenation of two arrays.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static byte[] Concat(byte[] a, byte[] b)
    {
        // Neither array may be null.
        var c = new byte[a.Length + b.Length];
        Array.Copy(a, 0, c, 0, a.Length);
        Array.Copy(b, 0, c, a.Length, b.Length);
        return c;
    }

    /// <summary>
    /// Xors the content of first array against second array.
    /// </summary>
    /// <param name="a1"></param>
    /// <param name="a2"></param>
    /// <returns></returns>
    public static byte[] Xor(byte[] a1, byte[] a2)
    {
        // The result length follows a1, so a2 must be at least that long.
        var result = new byte[a1.Length];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = (byte)(a1[i] ^ a2[i]);
        }
        return result;
    }

    /// <summary>
    /// Xors a range of the source array into the destination array.
    /// </summary>
    public static void XorInto(byte[] src, int srcPos, int srcLen, byte[] dst, int dstPos)
    {
        for (int i = 0; i < srcLen; i++)
        {
            // Changes dst in place.
            dst[dstPos++] ^= src[srcPos++];
        }
    }

    public static byte[] SwapAdjacentBytes(byte[] input)
    {
        // Null input gives null.
        if (input == null)
            return null;

        var output = new byte[input.Length];
        for (int i = 0; i < input.Length; i += 2)
        {
            // An odd trailing byte is copied as is. For example, {1,2,3} gives {2,1,3}.
            if (i == (input.Length - 1))
            {
                output[i] = input[i];
            }
            else
            {
                output[i] = input[i + 1];
                output[i + 1] = input[i];
            }
        }
        return output;
    }

    public static byte[] Take(byte[] buffer, int length)
    {
        return Slice(buffer, 0, length);
    }

    public static byte[] TakeLast(byte[] buffer, int length)
    {
        // length must not exceed buffer.Length. For example, 10 bytes and a length of 4 copy from
        // offset 6.
        return Slice(buffer, buffer.Length - length, length);
    }

    public static byte[] Slice(byte[] buffer, int offset, int length)
    {
        var output = new byte[length];
        Array.Copy(buffer, offset, output, 0, length);
        return output;
    }
}
