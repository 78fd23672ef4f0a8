// Stands in for the game library's 2-D integer point; walkState tags a walk point's room edge (0 inside, 1 top, 2 bottom, 3 left, 4 right).
using java.io;
using mySystem.io;

namespace mySystem.lib.geom
{
	public class Vector2D
	{
		public int x;
		public int y;
		public int walkState;

		public Vector2D()
		{
		}

		public Vector2D(int x, int y, int walkState = 0)
		{
			this.x = x;
			this.y = y;
			this.walkState = walkState;
		}

		public Vector2D(Vector2D src)
		{
			x = src.x;
			y = src.y;
		}

		public void Copy(Vector2D src)
		{
			x = src.x;
			y = src.y;
		}

		public void SetPos(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public void Mul(int k)
		{
			x *= k;
			y *= k;
		}

		public override bool Equals(object o)
		{
			Vector2D v = o as Vector2D;
			return v != null && v.x == x && v.y == y;
		}

		public override int GetHashCode()
		{
			return x * 31 + y;
		}

		public void Save(DataOutputStream @out)
		{
			MyConnection.WriteInt(@out, x);
			MyConnection.WriteInt(@out, y);
		}

		public void Load(DataInputStream @in)
		{
			x = MyConnection.ReadInt(@in);
			y = MyConnection.ReadInt(@in);
		}
	}
}
