/*
 * Splits a TextReader into lines that end only at CR LF; a lone CR or LF stays inside the line.
 */
using System.IO;
using System.Text;

internal sealed class TextLineReader
{
	private readonly TextReader reader;

	public TextLineReader(TextReader reader)
	{
		this.reader = reader;
	}

	/// <summary>
	/// For "ab\r\ncd" it gives "ab", then "cd" at the end of input, then null.
	/// </summary>
	public string ReadLine()
	{
		StringBuilder stringBuilder = new StringBuilder();
		int current = -1;
		int previous;
		do
		{
			previous = current;
			current = reader.Read();
			if (current == -1)
			{
				return NullIfEmpty(stringBuilder);
			}
			stringBuilder.Append((char)current);
		}
		while (previous != 13 || current != 10);
		stringBuilder.Length -= 2;
		return stringBuilder.ToString();
	}

	private static string NullIfEmpty(StringBuilder builder)
	{
		if (builder.Length == 0)
		{
			return null;
		}
		return builder.ToString();
	}
}
