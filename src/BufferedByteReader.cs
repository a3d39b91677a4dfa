/*
 * Reads a Stream through one 32 KB buffer and hands out lines ending in CR LF or blocks of an
 * exact length. Line reads and block reads share the buffer, position and count, so they can be
 * mixed and each one continues where the previous one stopped.
 */
using System;
using System.IO;
using System.Text;

internal sealed class BufferedByteReader
{
	private readonly Stream stream;

	private readonly byte[] buffer = new byte[32768];

	private int count;

	private int position;

	public BufferedByteReader(Stream stream)
	{
		Guard.ThrowIfNull(stream, Messages.amh(970816605));
		this.stream = stream;
	}

	private bool FillBuffer()
	{
		// Refills only when every buffered byte has been used; a zero-byte read means the end of
		// the stream.
		if (position == count)
		{
			position = 0;
			count = stream.Read(buffer, 0, buffer.Length);
			if (count == 0)
			{
				return false;
			}
		}
		return true;
	}

	private int ReadChunk(byte[] target, int maxCount)
	{
		if (!FillBuffer())
		{
			throw new Exception(Messages.amh(970816616));
		}
		int num = Math.Min(count - position, maxCount);
		Array.Copy(buffer, position, target, 0, num);
		position += num;
		return num;
	}

	private int ReadByte()
	{
		if (!FillBuffer())
		{
			return -1;
		}
		return buffer[position++];
	}

	/// <summary>
	/// Stops once a CR (13) is directly followed by LF (10) and strips both, so "OK\r\n" gives
	/// "OK". At the end of the stream the bytes gathered so far are returned unstripped, or null if
	/// there are none.
	/// </summary>
	public byte[] ReadLineBytes()
	{
		MemoryStream memoryStream = new MemoryStream();
		int current = -1;
		int previous;
		do
		{
			previous = current;
			try
			{
				current = ReadByte();
			}
			catch (Exception ex)
			{
				// The failure message carries the partial line decoded so far.
				string text = EncodingProvider.acz().GetString(memoryStream.ToArray());
				throw new Exception(string.Format(Messages.amh(970816524), text), ex);
			}
			if (current == -1)
			{
				if (memoryStream.Length == 0L)
				{
					return null;
				}
				return memoryStream.ToArray();
			}
			memoryStream.WriteByte((byte)current);
		}
		while (previous != 13 || current != 10);
		memoryStream.SetLength(memoryStream.Length - 2);
		return memoryStream.ToArray();
	}

	public byte[] ReadBytes(int length)
	{
		byte[] array = new byte[length];
		CopyBytesTo(length, new MemoryStream(array));
		return array;
	}

	/// <summary>
	/// Copies in pieces of at most 4096 bytes; for a length of 10000 the requests are 4096, 4096,
	/// then 1808, when the buffer can supply them.
	/// </summary>
	public void CopyBytesTo(int length, Stream target)
	{
		byte[] chunk = new byte[4096];
		int total = 0;
		while (total < length)
		{
			int read;
			try
			{
				int toRead = length - total;
				if (toRead > chunk.Length)
				{
					toRead = chunk.Length;
				}
				read = ReadChunk(chunk, toRead);
				target.Write(chunk, 0, read);
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format(Messages.amh(970816647), length, total), ex);
			}
			if (read == 0)
			{
				throw new Exception(string.Format(Messages.amh(970816647), length, total));
			}
			total += read;
		}
	}
}
