/*
 * Computes a 32-bit table-driven CRC over a byte range, a whole stream, or at most a given number
 * of stream bytes. Every Compute first resets the register, then feeds the data through
 * UpdateWithBlock and returns the inverted register. The Get overloads return that same value as
 * four bytes. The lookup table is built once in the static constructor and shared by all
 * instances. Each instance keeps its own register, so one instance must not compute two checksums
 * at once.
 */
using System;
using System.IO;
namespace Limilabs.FTP.Client
{
	internal class CRC
	{
		/// <summary>
		/// Holds 256 entries, one for each possible low byte of the register.
		/// </summary>
		private static readonly uint[] _table;
		private const int BufferSize = 4096;
		private uint _value;
		static CRC()
		{
			_table = CRC.CreateTable();
		}
		private void Reset()
		{
			// The register starts with all bits set, and Value inverts it, so empty input yields
			// zero.
			this._value = uint.MaxValue;
		}
		public uint Compute(byte[] bytes, int start, int length)
		{
			this.Reset();
			this.UpdateWithBlock(bytes, start, length);
			return this.Value();
		}
		public uint Compute(Stream stream)
		{
			this.Reset();
			byte[] buffer = new byte[BufferSize];
			int count;
			while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
			{
				this.UpdateWithBlock(buffer, 0, count);
			}
			return this.Value();
		}
		public uint Compute(Stream stream, long size)
		{
			this.Reset();
			byte[] buffer = new byte[BufferSize];
			while (size > 0)
			{
				// A read never asks for more than the remaining size: with size 10000, the reads
				// ask for 4096, 4096, then 1808 bytes.
				int count = (int)Math.Min(size, buffer.Length);
				count = stream.Read(buffer, 0, count);
				// A stream that ends early stops the loop, so the CRC covers only the bytes
				// actually read.
				if (count == 0)
				{
					break;
				}
				this.UpdateWithBlock(buffer, 0, count);
				size -= count;
			}
			return this.Value();
		}
		public byte[] Get(byte[] bytes, int start, int length)
		{
			this.Compute(bytes, start, length);
			return this.GetResult();
		}
		public byte[] Get(Stream stream)
		{
			this.Compute(stream);
			return this.GetResult();
		}
		public byte[] Get(Stream stream, long size)
		{
			this.Compute(stream, size);
			return this.GetResult();
		}
		private byte[] GetResult()
		{
			// BitConverter uses machine byte order, so after the reversal the most significant
			// byte comes first on little-endian machines.
			byte[] bytes = BitConverter.GetBytes(this.Value());
			Array.Reverse(bytes);
			return bytes;
		}
		private uint Value()
		{
			return ~this._value;
		}
		private void UpdateWithBlock(byte[] bytes, int start, int length)
		{
			int end = start + length;
			for (int i = start; i < end; i++)
			{
				// The byte is XORed with the register's low byte to pick a table entry, and that
				// entry is XORed with the register shifted right by eight.
				this._value = CRC._table[((int)this._value ^ bytes[i]) & 255] ^ this._value >> 8;
			}
		}
		private static uint[] CreateTable()
		{
			uint[] table = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				uint entry = i;
				for (int j = 0; j < 8; j++)
				{
					if ((entry & 1) != 1)
					{
						entry >>= 1;
					}
					else
					{
						// When the low bit is set, the entry shifts right and XORs with the fixed
						// constant; this is the least-significant-bit-first form of the table.
						entry = 3988292384 ^ entry >> 1;
					}
				}
				table[(int)i] = entry;
			}
			return table;
		}
	}
}
