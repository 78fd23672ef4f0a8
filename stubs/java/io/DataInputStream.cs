// Stands in for java.io.DataInputStream: big-endian reads from a Stream or a byte[]; EndOfStreamException at the end.
using System;
using System.IO;

namespace java.io
{
	public class DataInputStream : IDisposable
	{
		private readonly Stream s_;

		public DataInputStream(Stream s)
		{
			s_ = s;
		}

		public DataInputStream(byte[] data) : this(new MemoryStream(data, false))
		{
		}

		public void ReadFully(byte[] b)
		{
			s_.ReadExactly(b, 0, b.Length);
		}

		public int ReadByte()
		{
			int v = s_.ReadByte();
			if (v < 0)
			{
				// Java's readByte throws java.io.EOFException at the end of the stream; this stub
				// throws .NET's EndOfStreamException.
				throw new EndOfStreamException();
			}
			return (sbyte)v;
		}

		public bool ReadBoolean()
		{
			return ReadByte() != 0;
		}

		public int ReadInt()
		{
			int v = 0;
			for (int i = 0; i < 4; i++)
			{
				v = (v << 8) | (ReadByte() & 0xFF);
			}
			return v;
		}

		public long ReadLong()
		{
			long hi = ReadInt();
			return (hi << 32) | (uint)ReadInt();
		}

		public void Close()
		{
			s_.Dispose();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
