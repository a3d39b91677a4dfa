using System;
using System.IO;
namespace Limilabs.FTP.Client
{
	internal class CRC
	{
		private static readonly uint[] _table;
		private const int BufferSize = 4096;
		private uint _value;
		static CRC()
		{
			_table = CRC.CreateTable();
		}
		private void Reset()
		{
			this._value = 4294967295;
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
			byte[] numArray = new byte[BufferSize];
			int num;
			while ((num = stream.Read(numArray, 0, numArray.Length)) > 0)
			{
				this.UpdateWithBlock(numArray, 0, num);
			}
			return this.Value();
		}
		public uint Compute(Stream stream, long size)
		{
			this.Reset();
			byte[] numArray = new byte[BufferSize];
			while (size > (long)0)
			{
				int num = (int)Math.Min(size, (long)numArray.Length);
				num = stream.Read(numArray, 0, num);
				if (num == 0)
				{
					break;
				}
				this.UpdateWithBlock(numArray, 0, num);
				size -= (long)num;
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
			int num = start + length;
			for (int i = start; i < num; i++)
			{
				this._value = CRC._table[((int)this._value ^ bytes[i]) & 255] ^ this._value >> 8;
			}
		}
		private static uint[] CreateTable()
		{
			uint[] numArray = new uint[256];
			for (uint i = (uint)0; i < 256; i++)
			{
				uint num = i;
				for (int j = 0; j < 8; j++)
				{
					if ((num & 1) != 1)
					{
						num >>= 1;
					}
					else
					{
						num = 3988292384 ^ num >> 1;
					}
				}
				numArray[(int)i] = num;
			}
			return numArray;
		}
	}
}
