/*
 * Converts bytes to lowercase hex text and back, with two characters per byte.
 */
using System.Globalization;
using System.Text;

internal sealed class HexCodec
{
	internal static string ToHexString(byte[] bytes)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (byte b in bytes)
		{
			int digit = b / 16;
			// Adding 48 maps 0-9 to '0'-'9' and adding 87 maps 10-15 to 'a'-'f'; byte 171 gives
			// 10, which becomes 'a', and 11, which becomes 'b'.
			digit += ((digit <= 9) ? 48 : 87);
			stringBuilder.Append((char)digit);
			digit = b % 16;
			digit += ((digit <= 9) ? 48 : 87);
			stringBuilder.Append((char)digit);
		}
		return stringBuilder.ToString();
	}

	internal static byte[] FromHexString(string hex)
	{
		if (string.IsNullOrEmpty(hex))
		{
			return new byte[0];
		}
		// Pairs are read from the start; an odd final character is not parsed.
		byte[] bytes = new byte[hex.Length / 2];
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
		}
		return bytes;
	}
}
