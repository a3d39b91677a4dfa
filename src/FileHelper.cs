/*
 * Small wrappers that open a file, read or write it whole, and dispose the handles before
 * returning.
 */
using System.IO;
using System.Text;

internal sealed class FileHelper
{
	public static string ReadAllText(string path)
	{
		// File.OpenText reads as UTF-8 unless a byte order mark says otherwise.
		using (StreamReader streamReader = File.OpenText(path))
		{
			return streamReader.ReadToEnd();
		}
	}

	public static string ReadAllTextWithEncoding(string path, Encoding encoding)
	{
		using (FileStream stream = File.OpenRead(path))
		using (StreamReader streamReader = new StreamReader(stream, encoding))
		{
			return streamReader.ReadToEnd();
		}
	}

	public static byte[] ReadAllBytes(string path)
	{
		using (FileStream stream = File.OpenRead(path))
		{
			return new StreamBytesReader(stream).ReadBytes(stream.Length);
		}
	}

	public static void WriteAllText(string path, string text, Encoding encoding)
	{
		// File.Create overwrites any existing file; disposing the writer first flushes the text
		// into the stream.
		using (FileStream stream = File.Create(path))
		using (StreamWriter streamWriter = new StreamWriter(stream, encoding))
		{
			streamWriter.Write(text);
		}
	}
}
