/*
 * Small conversions between ints, chars and bytes.
 */
using System.IO;
using System.Text;

internal sealed class TextByteConverter
{
	public static int ShiftRightUnsigned(int value, int bits)
	{
		// Shifts in zeros rather than the sign bit, so -8 shifted by 28 gives 15.
		return (int)((uint)value >> bits);
	}

	/// <summary>
	/// Each char keeps only its low 8 bits; returns -1 when the reader has no more text, and 0 for
	/// an empty buffer.
	/// </summary>
	public static int ReadBytesFromReader(TextReader reader, byte[] buffer, int offset, int count)
	{
		if (buffer.Length == 0)
		{
			return 0;
		}
		char[] chars = new char[buffer.Length];
		int read = reader.Read(chars, offset, count);
		if (read == 0)
		{
			return -1;
		}
		for (int i = offset; i < offset + read; i++)
		{
			buffer[i] = (byte)chars[i];
		}
		return read;
	}

	internal static byte[] ToUtf8Bytes(string text)
	{
		return UTF8Encoding.UTF8.GetBytes(text);
	}

	internal static char[] ToUtf8Chars(byte[] bytes)
	{
		return UTF8Encoding.UTF8.GetChars(bytes);
	}
}
