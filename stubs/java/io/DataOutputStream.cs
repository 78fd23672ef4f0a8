// Stands in for java.io.DataOutputStream: big-endian writes to a Stream.
using System;
using System.IO;

namespace java.io
{
	public class DataOutputStream : IDisposable
	{
		private readonly Stream s_;

		public DataOutputStream(Stream s)
		{
			s_ = s;
		}

		public void Write(byte[] b)
		{
			s_.Write(b, 0, b.Length);
		}

		public void WriteByte(int v)
		{
			s_.WriteByte((byte)v);
		}

		public void WriteBoolean(bool v)
		{
			WriteByte(v ? 1 : 0);
		}

		public void WriteInt(int v)
		{
			WriteByte(v >> 24);
			WriteByte(v >> 16);
			WriteByte(v >> 8);
			WriteByte(v);
		}

		public void WriteLong(long v)
		{
			WriteInt((int)(v >> 32));
			WriteInt((int)v);
		}

		public void Flush()
		{
			s_.Flush();
		}

		public void Close()
		{
			s_.Flush();
			s_.Dispose();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
