// Stands in for the engine's Java-port helper JTool: MakeArray allocates a jagged array like Java's new T[a][b]...
using System;

namespace kairo.unity.util
{
	public static class JTool
	{
		/// <summary>MakeArray&lt;int[][]&gt;(new int[]{3, 2}) gives 3 rows of int[2], default values.</summary>
		public static T MakeArray<T>(int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static Array Make(Type arrayType, int[] dims, int level)
		{
			Type elem = arrayType.GetElementType();
			Array a = Array.CreateInstance(elem, dims[level]);
			if (elem.IsArray && level + 1 < dims.Length)
			{
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(Make(elem, dims, level + 1), i);
				}
			}
			return a;
		}
	}
}
