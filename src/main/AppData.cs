using System;
using java.util;
using kairo.unity.surface;
using kairo.unity.ui;
using mySystem.graph.scene.base_;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.resource;
using mySystem.ui;
using objects;
using resource;
using script;
using script.quest;

namespace main
{
	/// <summary>
	/// The game's shared state (one instance): settings, the save's player and comics, the house,
	/// the data tables, event queues, image sets and the common drawing helpers.
	/// </summary>
	public class AppData
	{
		/// <summary>Debug entries and overlays on (environment GAME_DEBUG=1).</summary>
		public static readonly bool DEBUG_INFO = Environment.GetEnvironmentVariable("GAME_DEBUG") == "1";
		/// <summary>Index of the game scene in forms_.</summary>
		public const int FORMID_GAME = 0;
		/// <summary>Screen y is half the floor depth, so the top view doubles y.</summary>
		public const int TOP_VIEW_Y_RATE = 2;

		/// <summary>Debug toggles 0/1 (the debug menu rows).</summary>
		public static int[] debugFlag = new int[SoftConstants.DEBUG_FLAG_NUM];
		public static string debugComicStr_ = string.Empty;
		/// <summary>House layouts, [set][ax][ay] → Room layout row (see Room); set 3 is the debug room.
		/// Every house has its entrance (with the door) at (0,0); rooms join where neighbouring cells have
		/// facing edge walk points (left/right at y 70, top/bottom at x 60).</summary>
		public static int[][][][] roomSet = {
			// 0 公寓: 玄关兼助手室 (0,0), 卧室 (0,1), 工作室 (1,0); (1,1) empty.
			new int[][][] {
				new int[][] { Row(1, 0, 4, 1, 5,0,0,4,50, 0,1,0,40,40, 3,0,3,4,30, 0,1,0,84,40, 3,0,3,48,30), Row(3, 2, 2, 3, 1,0,0,30,30, 2,2,0,4,60) },
				new int[][] { Row(2, 1, 3, 2, 0,0,0,30,36, 3,0,2,50,20, 2,1,1,10,16), null },
			},
			// 1 宽敞公寓: 玄关 (0,0), 助手室 (0,1), 工作室 (1,0), 卧室 (1,1).
			new int[][][] {
				new int[][] { Row(19, 0, 0, 1, 5,0,0,4,50, 2,3,0,60,30, 4,0,0,40,40), Row(5, 3, 4, 4, 0,1,0,40,40, 3,0,3,4,30, 0,1,0,84,40, 3,0,3,48,30) },
				new int[][] { Row(4, 1, 3, 2, 0,0,0,30,36, 3,0,2,50,20, 2,1,1,10,16), Row(6, 2, 2, 3, 1,1,0,30,30, 2,2,0,4,60) },
			},
			// 2 独栋: 玄关 (0,0), 浴室 (0,1), 工作兼卧室 (1,0), 助手室 (1,1).
			new int[][][] {
				new int[][] { Row(21, 0, 0, 1, 5,0,0,4,50, 4,1,1,64,30), Row(8, 3, 0, 5, 4,2,0,20,30, 2,3,0,60,40) },
				new int[][] { Row(7, 1, 7, 2, 0,0,0,4,50, 3,0,2,10,30, 1,1,0,40,4), Row(9, 2, 4, 4, 0,1,0,40,40, 3,0,3,4,30, 0,1,0,84,40, 3,0,3,48,30) },
			},
			// 3 调试室: 玄关兼助手室 (0,0), everything else in (1,0).
			new int[][][] {
				new int[][] { Row(1, 0, 4, 1, 5,0,0,4,50, 0,1,0,40,40, 3,0,3,4,30, 0,1,0,84,40, 3,0,3,48,30) },
				new int[][] { Row(10, 1, 7, 7, 0,0,0,4,50, 3,0,2,10,30, 1,0,0,40,4, 2,4,1,70,60, 4,2,0,90,56) },
			},
		};
		/// <summary>Edge walk points (foot, room-local pixels) per roomType as {x, y, walkState}; an entrance
		/// lists its spawn point first (point 0 of type 1 is the spawn point of every entrance).</summary>
		private static readonly int[][] EDGE_POINTS = {
			Row(),
			Row(14,78,0, 116,70,4, 60,92,2),
			Row(3,70,3),
			Row(60,6,1),
			Row(3,70,3, 60,92,2),
			Row(60,6,1, 116,70,4),
			Row(60,6,1, 3,70,3),
			Row(3,70,3, 60,92,2),
			Row(60,6,1, 116,70,4),
			Row(60,6,1, 3,70,3),
			Row(3,70,3),
			Row(), Row(), Row(), Row(), Row(), Row(), Row(), Row(),
			Row(14,78,0, 116,70,4, 60,92,2),
			Row(),
			Row(14,78,0, 116,70,4, 60,92,2),
		};
		/// <summary>Walk points in room-local pixels, [roomType][i]: the edge points, then the stand point
		/// (RoomObject.humanDef) of each object of the room type's layout row.</summary>
		public static Vector2D[][] roomWalkPos = MakeWalkPos();
		/// <summary>Walk graph, [roomType][i] → {i, linked points…}. A room's floor is open, so each point
		/// links to every other point of its room.</summary>
		public static int[][][] roomWalkPosIndex = Array.ConvertAll(roomWalkPos, r => {
			int[][] g = new int[r.Length][];
			for (int i = 0; i < r.Length; i++)
			{
				g[i] = new int[r.Length];
				g[i][0] = i;
				for (int j = 0, k = 1; j < r.Length; j++)
				{
					if (j != i)
					{
						g[i][k++] = j;
					}
				}
			}
			return g;
		});
		/// <summary>Room names by Room.roomNameIndex_.</summary>
		public static string[] roomName = { "空地", "玄关", "工作室", "卧室", "助手室", "浴室", "客厅", "调试室" };
		/// <summary>Grid step per direction: 0 up, 1 down, 2 left, 3 right.</summary>
		public static readonly Vector2D[] angleList = { new Vector2D(0, -1), new Vector2D(0, 1), new Vector2D(-1, 0), new Vector2D(1, 0) };

		private static AppData instance_;

		public Player player;
		public MyFormBase[] forms_ = new MyFormBase[1];
		/// <summary>[1] BGM volume 0..10, [5] promotion page id, [6] version-check flag,
		/// [7] 0 while a save exists, [10] 1 = restore the scores from the server, [23] 0 = speed-up open.</summary>
		public int[] systemSettingInfo_ = new int[SoftConstants.SYSTEM_SETTING_NUM];
		public int systemLoadDOGEZAFlag_;
		/// <summary>Life rhythm 0..3 while the player is not creating.</summary>
		public int lifeRyhthm_;

		private long[] localHighscore_ = new long[SoftConstants.ROAD_NUM];
		private long[] netHighscore_ = new long[SoftConstants.ROAD_NUM];
		private long[] lookHighscore_ = new long[SoftConstants.ROAD_NUM];
		private string[] highscoreName_ = { string.Empty, string.Empty, string.Empty };
		/// <summary>Best play-point breakdown per road.</summary>
		public int[][] netRankPoint_ = new int[SoftConstants.ROAD_NUM][];

		/// <summary>The house: [ax][ay].</summary>
		public Room[][] room_ = new Room[0][];
		/// <summary>Every character in the house.</summary>
		public Vector human_ = new Vector();
		/// <summary>Every comic the player made, oldest first.</summary>
		public Vector comicList_ = new Vector();
		/// <summary>Queue of event windows; the first is active.</summary>
		public Vector subEvent = new Vector();
		/// <summary>Non-blocking pop-up windows.</summary>
		public Vector popUpMessasge = new Vector();
		/// <summary>Floating parameter icons (ObjectBase).</summary>
		public Vector moveIcon_ = new Vector();
		public EventWindow workWindow_;
		/// <summary>Money (万円) credited when the queued money windows are done.</summary>
		public long eventAfterAddMoney_;

		/// <summary>Map cursor (×4096) and camera.</summary>
		public Vector2D mainCurPos_ = new Vector2D(120 * 4096, 120 * 4096);
		public Camera mainCamera_ = new Camera();

		// Data tables.
		public Publisher[][] publishData_ = new Publisher[SoftConstants.ROAD_NUM][];
		public Adopt[] adoptList_;
		public ComicSetting[] comSetting_;
		public ComicData[] comTheme_;
		public ComicData[] comStage_;
		public PlanData[] planData_;
		public KnowEffect[] knowEffect_ = KnowEffect.CreateTable();
		public Trophy[] trophyList_;
		public RankData[] rankData_;
		public AssistantData[] assiData_;
		/// <summary>[defType][objType].</summary>
		public ObjectData[][] objData_;
		/// <summary>Effect scripts: [effect id] → rows {code, …} (7 recovery, 8 gain in [a, b]).</summary>
		public int[][][] dataList_;

		public ImageManager headImg_ = new ImageManager("head", 40, 106, 22);
		public ImageManager bodyImg_ = new ImageManager("body", 40, 144, 104);
		/// <summary>Shared sheets; the largest is 175 (the 4×15 text balloons of 90×23).</summary>
		public ImageManager commonImg = new ImageManager("common", 176, 360, 345);
		public ImageManager companyImg_ = new ImageManager("company", SoftConstants.PUBLISHER_NUM, 58, 58);
		/// <summary>Floor and furniture images, one set per house layout.</summary>
		public ImageManager[] floorImg_ = new ImageManager[4];
		public SoundManager sndMana_ = new SoundManager();

		private AppData()
		{
			objData_ = new ObjectData[][] {
				new ObjectData[] { Obj("书桌", 0, 1, Row(50, 31), Row(4, 30, 3)), Obj("助手桌", 0, 1, Row(50, 31)) },
				new ObjectData[] { Obj("床", 0, 0, Row(13, 16)), Obj("大床", 0, 0, Row(13, 16)), Obj("病床", 0, 0, Row(13)) },
				new ObjectData[] {
					Obj("空位", 0, 0, Row(10)), Obj("书架", 1, 2, Row(20, 21), Row(3, 40, 3)), Obj("电视", 2, 1, Row(22, 23), Row(4, 30, 4)),
					Obj("盆栽", 3, 1, Row(24)), Obj("游戏机", 4, 1, Row(25, 26), Row(2, 20, 3)), Obj("漫画堆", 5, 2, Row(27, 28)),
				},
				new ObjectData[] { Obj("椅子", 0, 1, Row(50, 31)) },
				new ObjectData[] { Obj("空位", 0, 0, Row(10)), Obj("个人剧场", 1, 2, Row(29, 30)), Obj("温泉", 2, 1, Row(32, 33)), Obj("跑步机", 3, 1, Row(34)) },
				new ObjectData[] { Obj("门", 0, 0, Row(13)) },
				new ObjectData[0],
				new ObjectData[0],
			};
			// 0 nothing, 1/2 a knowledge gain per watch (×100), 3/4 the recovery items (stamina).
			dataList_ = new int[][][] {
				new int[0][],
				new int[][] { Row(8, 100, 200) },
				new int[][] { Row(8, 200, 400) },
				new int[][] { Row(7, 30) },
				new int[][] { Row(7, 60) },
			};
			for (int i = 0; i < floorImg_.Length; i++)
			{
				floorImg_[i] = new ImageManager("floor" + i, 16, 360, 240);
			}
			for (int i = 0; i < netRankPoint_.Length; i++)
			{
				netRankPoint_[i] = new int[SoftConstants.PLAY_POINT_NUM];
			}
			systemSettingInfo_[1] = 5;
			systemSettingInfo_[7] = 1;
			systemSettingInfo_[23] = 1;
		}

		private static int[] Row(params int[] v)
		{
			return v;
		}

		private static Vector2D[][] MakeWalkPos()
		{
			Vector2D[][] pos = new Vector2D[EDGE_POINTS.Length][];
			for (int t = 0; t < pos.Length; t++)
			{
				Vector vs = new Vector();
				for (int i = 0; i < EDGE_POINTS[t].Length; i += 3)
				{
					vs.AddElement(new Vector2D(EDGE_POINTS[t][i], EDGE_POINTS[t][i + 1], EDGE_POINTS[t][i + 2]));
				}
				int[] spec = FindRoomRow(t);
				for (int k = 4; spec != null && k < spec.Length; k += 5)
				{
					Vector2D[] def = RoomObject.humanDef[spec[k]];
					Vector2D d = def[spec[k + 2] < def.Length ? spec[k + 2] : 0];
					vs.AddElement(new Vector2D(spec[k + 3] + d.x, spec[k + 4] + d.y));
				}
				pos[t] = new Vector2D[vs.Size()];
				for (int i = 0; i < pos[t].Length; i++)
				{
					pos[t][i] = (Vector2D)vs.ElementAt(i);
				}
			}
			return pos;
		}

		/// <summary>The first layout row of room type t, or null.</summary>
		private static int[] FindRoomRow(int t)
		{
			foreach (int[][][] set in roomSet)
			{
				foreach (int[][] col in set)
				{
					foreach (int[] spec in col)
					{
						if (spec != null && spec[0] == t)
						{
							return spec;
						}
					}
				}
			}
			return null;
		}

		/// <summary>One kind of room object: item image, per-watch effect, balloons and item-drop rules.</summary>
		private static ObjectData Obj(string name, int img, int effect, int[] words, params int[][] drops)
		{
			return new ObjectData { name = name, imgID_ = img, meterMaxEffect_ = effect, touchWord = words, eventScript = drops, meterMaxCount_ = new int[drops.Length] };
		}

		public static AppData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new AppData();
			}
			return instance_;
		}

		public static bool GetDebugFlag(int index)
		{
			return debugFlag[index] == 1;
		}

		/// <summary>A random int in [0, n).</summary>
		public static int Random(int n)
		{
			return CanvasEx.GetRandInt(Canvas.GetInstance(), n);
		}

		public static int Clamp(int v, int min, int max)
		{
			return v < min ? min : (max < v ? max : v);
		}

		/// <summary>Whether point (px, py) lies in the rectangle.</summary>
		public static bool ColRect(int px, int py, int rx, int ry, int rw, int rh)
		{
			return rx <= px && px < rx + rw && ry <= py && py < ry + rh;
		}

		/// <summary>Puts value at the start of the array and moves the others one on (the last drops out).</summary>
		public static void IntArrayStartSetData(int[] array, int value)
		{
			Array.Copy(array, 0, array, 1, array.Length - 1);
			array[0] = value;
		}

		/// <summary>The image set of the current house's floors and furniture.</summary>
		public ImageManager getFloorSetImg()
		{
			return floorImg_[player == null ? 0 : player.stateList[11]];
		}

		/// <summary>The room at grid cell (ax, ay); null outside the grid.</summary>
		public Room GetRoom(int ax, int ay)
		{
			if (ax < 0 || ax >= room_.Length || ay < 0 || ay >= room_[ax].Length)
			{
				return null;
			}
			return room_[ax][ay];
		}

		/// <summary>The last room (in grid order) with the attribute; 7 counts as 2 and 3.</summary>
		public Room GetRoom(int attribute)
		{
			Room found = null;
			foreach (Room[] col in room_)
			{
				foreach (Room r in col)
				{
					if (r.attribute_ == attribute || (r.attribute_ == 7 && (attribute == 2 || attribute == 3)))
					{
						found = r;
					}
				}
			}
			return found;
		}

		/// <summary>The grid cell holding world pixel (x, y), or null outside the house.</summary>
		public Vector2D GetRoomArrayPos(int x, int y)
		{
			if (x < 0 || y < 0 || GetRoom(x / Room.WIDTH, y / Room.HEIGHT) == null)
			{
				return null;
			}
			return new Vector2D(x / Room.WIDTH, y / Room.HEIGHT);
		}

		/// <summary>Object index of the room at (ax, ay); null for any bad key.</summary>
		public RoomObject GetRoomObj(int ax, int ay, int index)
		{
			Room r = GetRoom(ax, ay);
			if (r == null || index < 0 || index >= r.obj_.Length)
			{
				return null;
			}
			return r.obj_[index];
		}

		/// <summary>Every object of the house, room by room in grid order, then obj_ order.</summary>
		public Vector GetRoomAllObj()
		{
			Vector list = new Vector();
			foreach (Room[] col in room_)
			{
				foreach (Room r in col)
				{
					foreach (RoomObject o in r.obj_)
					{
						list.AddElement(o);
					}
				}
			}
			return list;
		}

		/// <summary>Floor-plan coordinates of world pixel (x, y), for distance comparisons.</summary>
		public int TransormTopViewX(int x, int y)
		{
			return x;
		}

		public int TransormTopViewY(int x, int y)
		{
			return y * TOP_VIEW_Y_RATE;
		}

		public Human GetPlayerHuman()
		{
			for (int i = 0; i < human_.Size(); i++)
			{
				Human h = (Human)human_.ElementAt(i);
				if (h.GetDefType() == 0)
				{
					return h;
				}
			}
			return null;
		}

		/// <summary>The comic with this createID_, or null.</summary>
		public Comic GetComic(int createId)
		{
			for (int i = 0; i < comicList_.Size(); i++)
			{
				Comic com = (Comic)comicList_.ElementAt(i);
				if (com.createID_ == createId)
				{
					return com;
				}
			}
			return null;
		}

		/// <summary>The finished comic's popularity (param_[4]).</summary>
		public int GetColPopular(Comic com)
		{
			throw new NotImplementedException();
		}

		/// <summary>Whether fixed event id may run now (not run yet, known).</summary>
		public bool CheckExeEvent(int id)
		{
			throw new NotImplementedException();
		}

		/// <summary>Runs fixed event id into subEvent.</summary>
		public bool ExeFixedEvent(int id)
		{
			throw new NotImplementedException();
		}

		/// <summary>Runs fixed event id into queue, with a text parameter and the comic/publisher it is about.</summary>
		public bool ExeFixedEvent(Vector queue, int id, bool flag, string param, Comic com, Publisher pub)
		{
			throw new NotImplementedException();
		}

		public long GetLocalHighscore(int mode)
		{
			return localHighscore_[mode];
		}

		public void SetLocalHighscore(int mode, long score)
		{
			localHighscore_[mode] = score;
		}

		public long GetNetHighscore(int mode)
		{
			return netHighscore_[mode];
		}

		public void SetNetHighscore(int mode, long score)
		{
			netHighscore_[mode] = score;
		}

		public void SetLookHighscore(int mode, long score)
		{
			lookHighscore_[mode] = score;
		}

		public string GetHighscoreName(int mode)
		{
			return highscoreName_[mode];
		}

		public void SetHighscoreName(int mode, string name)
		{
			highscoreName_[mode] = name;
		}

		/// <summary>Makes this game's play points the road's best record when their sum beats it.</summary>
		public void UpdateHighPlayPoint()
		{
			if (player == null)
			{
				return;
			}
			long score = 0;
			foreach (int p in player.netRank_)
			{
				score += p;
			}
			if (GetLocalHighscore(player.myRoad_) < score)
			{
				SetLocalHighscore(player.myRoad_, score);
				SetHighscoreName(player.myRoad_, player.GetFullName());
				netRankPoint_[player.myRoad_] = (int[])player.netRank_.Clone();
			}
		}

		/// <summary>Reads the settings file (systemSettingInfo_, highscores, netRankPoint_).</summary>
		public void LoadSettingData()
		{
			throw new NotImplementedException();
		}

		public void SaveSettingData()
		{
			throw new NotImplementedException();
		}

		/// <summary>Reads the save into player, comics, publishers, rooms and Humans.</summary>
		public void LoadSaveData(bool flag)
		{
			throw new NotImplementedException();
		}

		public void SaveData()
		{
			throw new NotImplementedException();
		}

		/// <summary>Fills the screen with color at strength level 0..255.</summary>
		public void FillScreen(Graphics g, int color, int level)
		{
			GraphicsEx.ClearClipEx(g);
			FillScreen2(g, color, level);
		}

		/// <summary>FillScreen inside the current clip.</summary>
		public void FillScreen2(Graphics g, int color, int level)
		{
			g.SetRenderMode(1, level, 255 - level);
			g.SetColor(color);
			g.FillRect(0, 0, GameView.GetInstance().GetGameWidth(), GameView.GetInstance().GetGameHeight());
			g.SetRenderMode();
		}

		/// <summary>
		/// Draws a titled w×h window, centred (style -1: a full window at the top), and sets the
		/// draw offset to its origin. b2 draws the strip for choice buttons at the bottom.
		/// </summary>
		public static void DrawWindow(Graphics g, int style, string title, int w, int h, int frame, string[] tabs, bool b1, bool b2)
		{
			int x = (GameView.GetInstance().GetGameWidth() - w) / 2;
			int y = style == -1 ? 2 : (GameView.GetInstance().GetGameHeight() - h) / 2;
			GraphicsEx.SetOffsetPos(0, 0);
			g.SetColor(frame == 1 ? Graphics.GetColorOfRGB(60, 100, 200) : GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.FillRectEx(g, x, y, w, h);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.FillRectEx(g, x + 2, y + 20, w - 4, h - 22);
			if (b2)
			{
				g.SetColor(230, 230, 230);
				GraphicsEx.FillRectEx(g, x + 2, y + h - 30, w - 4, 28);
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.DrawAnchorString(g, title, x + w / 2, y + 15, 2);
			GraphicsEx.SetOffsetPos(x, y);
		}

		public static void DrawWindow(Graphics g, string title, int w, int h)
		{
			DrawWindow(g, 0, title, w, h, 0, null, true, false);
		}

		/// <summary>An inner content box.</summary>
		public static void DrawBox(Graphics g, int x, int y, int w, int h)
		{
			g.SetColor(160, 160, 160);
			GraphicsEx.DrawRectEx(g, x, y, w, h);
			g.SetColor(245, 245, 235);
			GraphicsEx.FillRectEx(g, x + 1, y + 1, w - 1, h - 1);
		}

		/// <summary>Page arrows from commonImg sheet img (row kind): left at (x, y), right dist further.</summary>
		public static void DrawMoveArrow(Graphics g, int img, int kind, int x, int y, int dist)
		{
			Image sheet = GetInstance().commonImg.GetImg(img);
			GraphicsEx.DrawImageEx(g, sheet, x, y, 72, kind * 11, 7, 11);
			GraphicsEx.DrawImageEx(g, sheet, x + dist, y, 79, kind * 11, 7, 11);
		}

		/// <summary>
		/// Draws number with the digit row at srcY of the digits sheet (digitW×digitH cells plus
		/// spacing); anchor 4 = right at x, 2 = centred on x, else left.
		/// </summary>
		public static void DrawNumImage(Graphics g, Image digits, string number, int x, int y, int scale, int srcY, int digitW, int digitH, int spacing, int anchor)
		{
			int step = digitW + spacing;
			if (anchor == 4)
			{
				x -= number.Length * step;
			}
			else if (anchor == 2)
			{
				x -= number.Length * step / 2;
			}
			for (int i = 0; i < number.Length; i++)
			{
				int d = number[i] == '-' ? 10 : number[i] - '0';
				GraphicsEx.DrawImageEx(g, digits, x + i * step, y, d * digitW, srcY, digitW, digitH);
			}
		}
	}
}
