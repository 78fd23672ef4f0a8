using System;
using java.io;
using kairo.unity.ui;
using main;
using mySystem.io;
using mySystem.lib.graphics;
using mySystem.ui;

namespace objects
{
	/// <summary>
	/// A small effect object: a star flying out of a picture, an item lying on a room object, or a
	/// rising "+value" parameter icon (type 2 knowledge, 3..6 comic parameters 0..3).
	/// </summary>
	public class ObjectBase
	{
		public const int KIND_STAR = 0;
		public const int KIND_ITEM = 1;
		public const int KIND_PARAM_UP = 2;
		/// <summary>commonImg sheets of the three kinds (16×16 cells, column = type).</summary>
		public static readonly int[] KIND_IMG = { 41, 42, 43 };
		public const int STAR_LIFE = 16;
		public const int PARAM_UP_LIFE = 30;

		/// <summary>Balloon icons (types below 100), drawn from commonImg 8: a sheet of 16×16 icons,
		/// ten per row.</summary>
		public static MySprite[] balloonList = BalloonList(100);

		private static MySprite[] BalloonList(int n)
		{
			MySprite[] list = new MySprite[n];
			for (int i = 0; i < n; i++)
			{
				list[i] = new MySprite(8, 0, 0, i % 10 * 16, i / 10 * 16, 16, 16);
			}
			return list;
		}

		public int kind_;
		/// <summary>Item id, or the parameter type of a param-up icon.</summary>
		public int type_;
		/// <summary>Gain of a param-up icon (×100).</summary>
		public int value_;
		/// <summary>AppData.dataList_ index of an item's effect rows.</summary>
		public int effectNum_;
		public int x_;
		public int y_;
		public int vx_;
		public int vy_;
		/// <summary>Frames before it shows and moves.</summary>
		public int wait_;
		public int count_;

		private static ObjectBase Create(int kind, int type, int x, int y, int vx, int vy, int wait)
		{
			ObjectBase o = new ObjectBase();
			o.kind_ = kind;
			o.type_ = type;
			o.x_ = x;
			o.y_ = y;
			o.vx_ = vx;
			o.vy_ = vy;
			o.wait_ = wait;
			return o;
		}

		/// <summary>A star at (x, y) moving n pixels per frame along (vx, vy).</summary>
		public static ObjectBase CreateGrowStar(int x, int y, int vx, int vy, int n)
		{
			return Create(KIND_STAR, 0, x, y, vx * n, vy * n, 0);
		}

		/// <summary>A dropped item (16×16 icon at x, y); its id is also its effect id.</summary>
		public static ObjectBase CreateItem(int itemId, int x, int y)
		{
			ObjectBase o = Create(KIND_ITEM, itemId, x, y, 0, 0, 0);
			o.effectNum_ = itemId;
			return o;
		}

		/// <summary>A "+value/100" icon of parameter type at (x, y) that rises after wait frames.</summary>
		public static ObjectBase CreateParamUpObj(int type, int value, int x, int y, int wait)
		{
			ObjectBase o = Create(KIND_PARAM_UP, type, x, y, 0, -1, wait);
			o.value_ = value;
			return o;
		}

		/// <summary>One frame; true when the effect is over (items stay until taken).</summary>
		public bool Process()
		{
			if (kind_ == KIND_ITEM)
			{
				return false;
			}
			if (0 < wait_)
			{
				wait_--;
				return false;
			}
			x_ += vx_;
			y_ += vy_;
			if (++count_ < (kind_ == KIND_STAR ? STAR_LIFE : PARAM_UP_LIFE))
			{
				return false;
			}
			// Knowledge (type 2) goes to the stock the next comic takes (Player.stateList[14]), up to
			// the capacity.
			if (kind_ == KIND_PARAM_UP && type_ == 2)
			{
				int[] state = AppData.GetInstance().player.stateList;
				state[14] = Math.Min(state[14] + value_ / 100, state[20]);
			}
			return true;
		}

		public void Draw(Graphics g)
		{
			if (0 < wait_)
			{
				return;
			}
			GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(KIND_IMG[kind_]), x_, y_, type_ * 16, 0, 16, 16);
			if (kind_ == KIND_PARAM_UP)
			{
				GraphicsEx.DrawStringEx(g, "+" + value_ / 100, x_ + 16, y_ + 12);
			}
		}

		public void SaveParamUp(DataOutputStream @out)
		{
			foreach (int v in new int[] { kind_, type_, value_, effectNum_, x_, y_, vx_, vy_, wait_, count_ })
			{
				MyConnection.WriteInt(@out, v);
			}
		}

		public static ObjectBase LoadParamUp(DataInputStream @in)
		{
			ObjectBase o = Create(MyConnection.ReadInt(@in), MyConnection.ReadInt(@in), 0, 0, 0, 0, 0);
			o.value_ = MyConnection.ReadInt(@in);
			o.effectNum_ = MyConnection.ReadInt(@in);
			o.x_ = MyConnection.ReadInt(@in);
			o.y_ = MyConnection.ReadInt(@in);
			o.vx_ = MyConnection.ReadInt(@in);
			o.vy_ = MyConnection.ReadInt(@in);
			o.wait_ = MyConnection.ReadInt(@in);
			o.count_ = MyConnection.ReadInt(@in);
			return o;
		}
	}
}
