// Stands in for the game library's network/serialisation helper: HTTP via HttpClient, and Write*/Read* on java.io streams.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using java.io;

namespace mySystem.io
{
	public static class MyConnection
	{
		/// <summary>Result of the last Connect: 0 OK, -1 server not reached, otherwise the HTTP status.</summary>
		public static volatile int errorCode_;

		private static volatile string errorText_ = "";
		private static readonly HttpClient client_ = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

		/// <summary>GET (POST when post is not null); returns the body. On failure sets errorCode_ and throws IOException.</summary>
		public static byte[] Connect(string url, byte[] post, bool flag)
		{
			HttpResponseMessage res;
			try
			{
				if (post == null)
				{
					res = client_.GetAsync(url).GetAwaiter().GetResult();
				}
				else
				{
					res = client_.PostAsync(url, new ByteArrayContent(post)).GetAwaiter().GetResult();
				}
			}
			catch (Exception e)
			{
				errorCode_ = -1;
				errorText_ = "无法连接服务器";
				throw new IOException(errorText_, e);
			}
			using (res)
			{
				if (!res.IsSuccessStatusCode)
				{
					errorCode_ = (int)res.StatusCode;
					errorText_ = "服务器错误(" + errorCode_ + ")";
					throw new IOException(errorText_);
				}
				byte[] body = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				errorCode_ = 0;
				errorText_ = "";
				return body;
			}
		}

		/// <summary>Text for the last error; after a successful request (bad reply data) it says the data was wrong.</summary>
		public static string GetHttpErrorText()
		{
			return errorCode_ == 0 ? "通信数据错误" : errorText_;
		}

		public static void WriteInt(DataOutputStream @out, int v)
		{
			@out.WriteInt(v);
		}

		public static int ReadInt(DataInputStream @in)
		{
			return @in.ReadInt();
		}

		public static void WriteLong(DataOutputStream @out, long v)
		{
			@out.WriteLong(v);
		}

		public static long ReadLong(DataInputStream @in)
		{
			return @in.ReadLong();
		}

		public static void WriteBool(DataOutputStream @out, bool v)
		{
			@out.WriteBoolean(v);
		}

		public static bool ReadBool(DataInputStream @in)
		{
			return @in.ReadBoolean();
		}

		/// <summary>Length (-1 for null) then UTF-8 bytes.</summary>
		public static void WriteString(DataOutputStream @out, string s)
		{
			if (s == null)
			{
				@out.WriteInt(-1);
				return;
			}
			byte[] b = Encoding.UTF8.GetBytes(s);
			@out.WriteInt(b.Length);
			@out.Write(b);
		}

		public static string ReadString(DataInputStream @in)
		{
			int n = @in.ReadInt();
			if (n < 0)
			{
				return null;
			}
			byte[] b = new byte[n];
			@in.ReadFully(b);
			return Encoding.UTF8.GetString(b);
		}

		/// <summary>Length (-1 for null) then the elements.</summary>
		public static void WriteIntArray(DataOutputStream @out, int[] a)
		{
			@out.WriteInt(a == null ? -1 : a.Length);
			for (int i = 0; a != null && i < a.Length; i++)
			{
				@out.WriteInt(a[i]);
			}
		}

		public static int[] ReadIntArray(DataInputStream @in)
		{
			int n = @in.ReadInt();
			if (n < 0)
			{
				return null;
			}
			int[] a = new int[n];
			for (int i = 0; i < n; i++)
			{
				a[i] = @in.ReadInt();
			}
			return a;
		}

		/// <summary>Row count (-1 for null) then each row as WriteIntArray (rows may differ in length or be null).</summary>
		public static void WriteIntDoubleArray(DataOutputStream @out, int[][] a)
		{
			@out.WriteInt(a == null ? -1 : a.Length);
			for (int i = 0; a != null && i < a.Length; i++)
			{
				WriteIntArray(@out, a[i]);
			}
		}

		public static int[][] ReadIntDoubleArray(DataInputStream @in)
		{
			int n = @in.ReadInt();
			if (n < 0)
			{
				return null;
			}
			int[][] a = new int[n][];
			for (int i = 0; i < n; i++)
			{
				a[i] = ReadIntArray(@in);
			}
			return a;
		}
	}
}
