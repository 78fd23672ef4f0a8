// Stands in for the engine's Base64 codec (standard alphabet).
using System;

namespace kairo.unity.util
{
	public static class Base64
	{
		public static byte[] Decode(string s)
		{
			return Convert.FromBase64String(s);
		}
	}
}
