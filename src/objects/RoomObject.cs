using kairo.unity.ui;
using main;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;

namespace objects
{
	/// <summary>
	/// An object placed in a room: 0 desk, 1 bed, 2 item slot, 3 chair, 4 room equipment, 5 door.
	/// Positions are world pixels.
	/// </summary>
	public class RoomObject
	{
		/// <summary>commonImg sheet of the manuscript paper on a desk (five 16×16 frames).</summary>
		public const int PAPER_IMG = 40;

		/// <summary>Floor-set sheets: furniture (desks, chairs, doors, beds), items, room equipment.</summary>
		public const int FURNITURE_IMG = 8;
		public const int ITEM_IMG = 10;
		public const int EQUIP_IMG = 11;

		/// <summary>Bed animations (two frames each) by bed objType; row 2 is the hospital bed.</summary>
		public static MySprite[][] bedAnimeList = { BedFrames(0), BedFrames(1), BedFrames(2) };
		/// <summary>Item sprites (32×32), [ObjectData.imgID_][angle 0/1].</summary>
		public static MySprite[][] itemDrawInfo = Sheet(ITEM_IMG, 6, 2, 32, 32);
		/// <summary>Room-equipment sprites (48×40) by objType; 0 is the empty slot.</summary>
		public static MySprite[] roomDrawInfo = Sheet(EQUIP_IMG, 1, 4, 48, 40)[0];
		/// <summary>Object sprites, [defType][objType][part]; items (2) and equipment (4) use the tables above.</summary>
		public static MySprite[][][] objList = {
			new MySprite[][] { Part(0, 0, 32, 26), Part(32, 0, 32, 26) },
			new MySprite[][] { Part(0, 40, 90, 40), Part(0, 80, 90, 40), Part(0, 120, 90, 40) },
			new MySprite[0][],
			new MySprite[][] { Part(64, 0, 20, 28) },
			new MySprite[0][],
			new MySprite[][] { Part(84, 0, 20, 40) },
			new MySprite[0][],
			new MySprite[0][],
		};
		/// <summary>Offset from pos_ to the stand point (the foot), [defType][angle]; a row's first entry
		/// serves the angles it does not list. It matches where Human's arrival pose draws the character
		/// (the pose is drawn at pos_): a chair's sitting pose by its angle (2 left, 3 right), an item's
		/// grip pose by its angle (0, 1), the bed's pillow, standing at equipment and doors.
		/// [0][0], in front of a desk, is where an assistant stands to take over the work.</summary>
		public static Vector2D[][] humanDef = {
			new Vector2D[] { new Vector2D(16, 34) },
			new Vector2D[] { new Vector2D(60, 34) },
			new Vector2D[] { new Vector2D(37, 5), new Vector2D(7, 22) },
			new Vector2D[] { new Vector2D(31, 18), new Vector2D(31, 18), new Vector2D(52, 32), new Vector2D(31, 18) },
			new Vector2D[] { new Vector2D(12, 27) },
			new Vector2D[] { new Vector2D(12, 27) },
		};

		/// <summary>Beds are 90×40 (pillow on the right); their animation frames lie beside them.</summary>
		private static MySprite[] BedFrames(int type)
		{
			return new MySprite[] { Part(90, 40 + type * 40, 90, 40)[0], Part(180, 40 + type * 40, 90, 40)[0] };
		}

		private static MySprite[] Part(int sx, int sy, int w, int h)
		{
			return new MySprite[] { new MySprite(FURNITURE_IMG, 0, 0, sx, sy, w, h) };
		}

		/// <summary>rows × cols cells of w×h from sheet img, [row][col].</summary>
		private static MySprite[][] Sheet(int img, int rows, int cols, int w, int h)
		{
			MySprite[][] t = new MySprite[rows][];
			for (int i = 0; i < rows; i++)
			{
				t[i] = new MySprite[cols];
				for (int j = 0; j < cols; j++)
				{
					t[i][j] = new MySprite(img, 0, 0, i * w, j * h, w, h);
				}
			}
			return t;
		}

		public int defType;
		public int objType_;
		/// <summary>Facing: 0 up, 1 down, 2 left, 3 right.</summary>
		public int angle_;
		/// <summary>Index in its room's obj_ and the room's grid cell.</summary>
		public int arrayID_;
		public Vector2D roomPos_;
		public Vector2D pos_;
		/// <summary>Where a character stands to use the object.</summary>
		public Vector2D humanPos_;
		/// <summary>1 free, 0 claimed by a watcher.</summary>
		public int watchLockFlag_ = 1;
		/// <summary>0 the player was told to look at it, 1 normal.</summary>
		public int watchPlayerFlag_ = 1;
		/// <summary>Owner of a desk or chair: int.MaxValue the player, else an assistant id.</summary>
		public int deskRegistNum_ = int.MinValue;
		/// <summary>Manuscript-paper frame 0..4; int.MinValue = no paper.</summary>
		public int writingPaperCount_ = int.MinValue;
		public int writingOnDeskFlag_ = 1;
		/// <summary>0 = a door that can be used to leave.</summary>
		public int doorEnableFlag_;
		/// <summary>Item lying on the object, or null.</summary>
		public ObjectBase item_;

		public RoomObject(Vector2D roomPos, int arrayID, int defType, int objType, int angle, int x, int y)
		{
			roomPos_ = roomPos;
			arrayID_ = arrayID;
			pos_ = new Vector2D(x, y);
			Init(defType, objType, angle);
		}

		/// <summary>Makes the slot the given object (its position stays).</summary>
		public void Init(int defType, int objType, int angle)
		{
			this.defType = defType;
			objType_ = objType;
			angle_ = angle;
			Vector2D[] row = humanDef[defType];
			Vector2D d = row[angle < row.Length ? angle : 0];
			humanPos_ = new Vector2D(pos_.x + d.x, pos_.y + d.y);
			watchLockFlag_ = 1;
			watchPlayerFlag_ = 1;
			item_ = null;
		}

		/// <summary>The sprite parts of the object; null for an empty item or equipment slot.</summary>
		private MySprite[] GetParts()
		{
			if ((defType == 2 || defType == 4) && objType_ == 0)
			{
				return null;
			}
			if (defType == 2)
			{
				return new MySprite[] { itemDrawInfo[AppData.GetInstance().objData_[2][objType_].imgID_][angle_] };
			}
			if (defType == 4)
			{
				return new MySprite[] { roomDrawInfo[objType_] };
			}
			return objList[defType][objType_];
		}

		/// <summary>Whether pixel (x, y) lies on the object's first sprite part.</summary>
		public bool HitCheck(int x, int y)
		{
			MySprite[] parts = GetParts();
			return parts != null
				&& AppData.ColRect(x, y, pos_.x + parts[0].x, pos_.y + parts[0].y, parts[0].w, parts[0].h);
		}

		public void Draw(Graphics g)
		{
			AppData ap = AppData.GetInstance();
			MySprite[] parts = GetParts();
			if (parts != null)
			{
				foreach (MySprite sp in parts)
				{
					GraphicsEx.DrawImageEx(g, ap.getFloorSetImg().GetImg(sp.imageID), sp, pos_.x, pos_.y);
				}
			}
			if (writingPaperCount_ != int.MinValue)
			{
				GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(PAPER_IMG), pos_.x, pos_.y - 8, writingPaperCount_ * 16, 0, 16, 16);
			}
			if (item_ != null)
			{
				item_.Draw(g);
			}
		}
	}
}
