// Stands in for java.util.Vector: a list with Java's method names (not enumerable, so ElementAt stays the instance method).
using System.Collections.Generic;

namespace java.util
{
	public class Vector<T>
	{
		private readonly List<T> list_ = new List<T>();

		public int Size()
		{
			return list_.Count;
		}

		/// <summary>Throws ArgumentOutOfRangeException for a bad index, like Java's ArrayIndexOutOfBounds.</summary>
		public T ElementAt(int i)
		{
			return list_[i];
		}

		public T FirstElement()
		{
			return list_[0];
		}

		public T LastElement()
		{
			return list_[list_.Count - 1];
		}

		public void AddElement(T o)
		{
			list_.Add(o);
		}

		public void InsertElementAt(T o, int index)
		{
			list_.Insert(index, o);
		}

		public bool RemoveElement(T o)
		{
			return list_.Remove(o);
		}

		public void RemoveElementAt(int i)
		{
			list_.RemoveAt(i);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}
	}

	public class Vector : Vector<object>
	{
	}
}
