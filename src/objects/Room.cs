using kairo.unity.ui;
using main;
using mySystem.lib.geom;
using mySystem.ui;

namespace objects
{
	/// <summary>
	/// One cell of the house grid (AppData.room_[ax][ay]): a room with its floor, walk-graph type
	/// and objects, or an empty slot (floorType_ -1).
	/// </summary>
	public class Room
	{
		/// <summary>Pixel size of one grid cell; a room's pos_ is its cell times this size.</summary>
		public const int WIDTH = 120;
		public const int HEIGHT = 96;

		/// <summary>Index into AppData.roomWalkPos/roomWalkPosIndex; 1, 19 and 21 are entrances.</summary>
		public int roomType_;
		/// <summary>Floor image of the house's floor set; -1 = no floor (empty slot).</summary>
		public int floorType_ = -1;
		/// <summary>2 bedroom, 3 work room, 4 assistant room, 7 bed and work room.</summary>
		public int attribute_;
		public int roomNameIndex_;
		public Vector2D pos_;
		public RoomObject[] obj_;

		/// <summary>
		/// Builds the room of grid cell (ax, ay) from a layout row of AppData.roomSet:
		/// {roomType, floorType, attribute, roomNameIndex, then defType, objType, angle, x, y per
		/// object (room-local pixels)}. A null row makes an empty slot.
		/// </summary>
		public Room(int ax, int ay, int[] spec)
		{
			pos_ = new Vector2D(ax * WIDTH, ay * HEIGHT);
			obj_ = new RoomObject[spec == null ? 0 : (spec.Length - 4) / 5];
			if (spec == null)
			{
				return;
			}
			roomType_ = spec[0];
			floorType_ = spec[1];
			attribute_ = spec[2];
			roomNameIndex_ = spec[3];
			for (int i = 0; i < obj_.Length; i++)
			{
				int k = 4 + i * 5;
				obj_[i] = new RoomObject(new Vector2D(ax, ay), i, spec[k], spec[k + 1], spec[k + 2],
					pos_.x + spec[k + 3], pos_.y + spec[k + 4]);
			}
		}

		/// <summary>Draws the floor (the objects draw themselves).</summary>
		public void Draw(Graphics g)
		{
			if (floorType_ != -1)
			{
				GraphicsEx.DrawImageEx(g, AppData.GetInstance().getFloorSetImg().GetImg(floorType_), pos_.x, pos_.y);
			}
		}
	}
}
