/*
 * Unit tests pin down the byte and text helpers: array equality, joining, XOR, byte swapping and
 * slicing, hex conversion, an in-place transform, UTF-8 conversion, reading characters into a byte
 * buffer and removing a byte order mark. Each test calls the static helpers directly with small
 * literal inputs, so the expected arrays also serve as worked examples of each helper's contract.
 */
using System;
using System.IO;
using Xunit;

public class BytesTests
{
    [Fact]
    public void ByteArrayEqualityHandlesNullsAndLengths()
    {
        Assert.True(ByteArrayUtils.AreEqual(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
        // Two nulls count as equal, but a null against an array is unequal in either order.
        Assert.True(ByteArrayUtils.AreEqual(null, null));
        Assert.False(ByteArrayUtils.AreEqual(new byte[] { 1 }, null));
        Assert.False(ByteArrayUtils.AreEqual(null, new byte[] { 1 }));
        // A prefix of a longer array is still unequal, so the lengths are compared as well as the
        // shared bytes.
        Assert.False(ByteArrayUtils.AreEqual(new byte[] { 1, 2 }, new byte[] { 1, 2, 3 }));
        Assert.False(ByteArrayUtils.AreEqual(new byte[] { 1, 2 }, new byte[] { 1, 3 }));
    }

    [Fact]
    public void ByteArraysAreCombinedAndCut()
    {
        Assert.Equal(new byte[] { 1, 2, 3 }, ByteArrayUtils.Concat(new byte[] { 1 }, new byte[] { 2, 3 }));
        // Xor stops at the shorter input: 0xFF^0xF0 is 0x0F and 0xFF^0x0F is 0xF0, and the longer
        // array's third byte, 0x55, is dropped.
        Assert.Equal(new byte[] { 0x0F, 0xF0 }, ByteArrayUtils.Xor(new byte[] { 0xFF, 0xFF }, new byte[] { 0xF0, 0x0F, 0x55 }));

        byte[] target = { 1, 1, 1, 1 };
        // Two source bytes from offset 1, which are 3 and 2, are XORed into the target from offset
        // 2: 1^3 is 2 and 1^2 is 3, and the first two target bytes are left as they were.
        ByteArrayUtils.XorInto(new byte[] { 9, 3, 2 }, 1, 2, target, 2);
        Assert.Equal(new byte[] { 1, 1, 2, 3 }, target);

        // With an odd length the last byte has no partner and stays where it is.
        Assert.Equal(new byte[] { 2, 1, 4, 3, 5 }, ByteArrayUtils.SwapAdjacentBytes(new byte[] { 1, 2, 3, 4, 5 }));
        Assert.Null(ByteArrayUtils.SwapAdjacentBytes(null));

        byte[] buffer = { 0, 1, 2, 3, 4, 5 };
        Assert.Equal(new byte[] { 0, 1 }, ByteArrayUtils.Take(buffer, 2));
        Assert.Equal(new byte[] { 3, 4, 5 }, ByteArrayUtils.TakeLast(buffer, 3));
        Assert.Equal(new byte[] { 2, 3 }, ByteArrayUtils.Slice(buffer, 2, 2));
    }

    [Fact]
    public void HexGoesBothWays()
    {
        Assert.Equal("00af10ff", HexCodec.ToHexString(new byte[] { 0x00, 0xAF, 0x10, 0xFF }));
        Assert.Equal(new byte[] { 0x00, 0xAF, 0x10, 0xFF }, HexCodec.FromHexString("00AF10ff"));
        Assert.Empty(HexCodec.FromHexString(""));
        Assert.Empty(HexCodec.FromHexString(null));
        // An unpaired final digit is dropped, so "abc" decodes to the single byte 0xAB.
        Assert.Equal(new byte[] { 0xAB }, HexCodec.FromHexString("abc"));
    }

    [Fact]
    public void TransformChangesTheDataInPlace()
    {
        byte[] data = { 0x10, 0x20, 0x30 };

        byte[] result = ByteTransform.Transform(new byte[] { 1, 2, 3 }, data);

        // Transform writes into the data array and returns that same instance.
        Assert.Same(data, result);
        Assert.Equal(new byte[] { 0xB4, 0x3B, 0x83 }, data);
    }

    [Fact]
    public void TextByteConverterShiftsAndConverts()
    {
        // -1 has every bit set, so an unsigned shift by 28 leaves only the low four bits, giving
        // 15.
        Assert.Equal(15, TextByteConverter.ShiftRightUnsigned(-1, 28));
        Assert.Equal(2, TextByteConverter.ShiftRightUnsigned(8, 2));

        Assert.Equal(new byte[] { 0x68, 0xC3, 0xA9 }, TextByteConverter.ToUtf8Bytes("h\u00e9"));
        Assert.Equal("h\u00e9".ToCharArray(), TextByteConverter.ToUtf8Chars(new byte[] { 0x68, 0xC3, 0xA9 }));
    }

    [Fact]
    public void ReadingCharsIntoBytesKeepsEmptyAndEndApart()
    {
        byte[] buffer = new byte[4];
        StringReader reader = new StringReader("ab");

        // Each character becomes one byte from offset 1 on. The result is 2, the number of
        // characters the reader had rather than the 3 requested, and the bytes outside that range
        // stay zero.
        Assert.Equal(2, TextByteConverter.ReadBytesFromReader(reader, buffer, 1, 3));
        Assert.Equal(new byte[] { 0, (byte)'a', (byte)'b', 0 }, buffer);
        // An exhausted reader gives -1, while a zero-length request gives 0, so end of input and
        // an empty read can be told apart.
        Assert.Equal(-1, TextByteConverter.ReadBytesFromReader(reader, buffer, 0, 4));
        Assert.Equal(0, TextByteConverter.ReadBytesFromReader(new StringReader("ab"), new byte[0], 0, 0));
    }

    [Fact]
    public void OnlyOneLeadingByteOrderMarkIsRemoved()
    {
        // Only one leading mark is removed, and a mark anywhere else is kept.
        Assert.Equal("\uFEFFa", ByteOrderMark.RemoveByteOrderMark("\uFEFF\uFEFFa"));
        Assert.Equal("a\uFEFF", ByteOrderMark.RemoveByteOrderMark("a\uFEFF"));
        Assert.Equal("", ByteOrderMark.RemoveByteOrderMark(""));
        Assert.Null(ByteOrderMark.RemoveByteOrderMark(null));
    }
}
