using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using java.io;
using java.util;
using kairo.unity.util;
using mySystem.io;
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

		/// <summary>Debug toggles 0/1 (the debug menu rows); 32 starts on so the serial plan window shows.</summary>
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

		static AppData()
		{
			debugFlag[32] = 1;
		}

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
		public Publisher[][] publishData_ = Publisher.CreateTable();
		public Adopt[] adoptList_;
		public ComicSetting[] comSetting_ = ComicSetting.CreateList();
		public ComicData[] comTheme_ = ComicData.CreateList(false);
		public ComicData[] comStage_ = ComicData.CreateList(true);
		public PlanData[] planData_ = PlanData.CreateList();
		public KnowEffect[] knowEffect_ = KnowEffect.CreateTable();
		public Trophy[] trophyList_ = Trophy.CreateTable();
		public RankData[] rankData_ = RankData.CreateTable();
		public AssistantData[] assiData_ = AssistantData.CreateTable();
		/// <summary>[defType][objType].</summary>
		public ObjectData[][] objData_;
		/// <summary>Effect scripts: [effect id] → rows {code, …} (7 recovery, 8 gain in [a, b]).</summary>
		public int[][][] dataList_;

		public ImageManager headImg_ = new ImageManager("head", 40, 106, 22);
		public ImageManager bodyImg_ = new ImageManager("body", 40, 144, 104);
		/// <summary>Shared sheets; the largest is 175 (the 4×15 text balloons of 90×23).</summary>
		public ImageManager commonImg = new ImageManager("common", 176, 360, 345);
		public ImageManager companyImg_ = new ImageManager("company", SoftConstants.PUBLISHER_NUM, 58, 58);
		public ImageManager trophyImg_ = new ImageManager("trophy", SoftConstants.TROPHY_NUM, 48, 48);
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
				new ObjectData[] { Obj("椅子", 0, 1, Row(50, 31), Row(20, 60, 3)) },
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
			adoptList_ = Adopt.CreateTable(publishData_);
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

		/// <summary>The finished comic's popularity (param_[4]): the mean of its four parameters, +10% per
		/// setting level and +5% per theme and stage level.</summary>
		public int GetColPopular(Comic com)
		{
			int lv = 2 * comSetting_[player.myRoad_].settingLv[com.setting_[0]] + comTheme_[com.setting_[1]].Lv + comStage_[com.setting_[2]].Lv;
			return (com.param_[0] + com.param_[1] + com.param_[2] + com.param_[3]) / 4 * (100 + 5 * lv) / 100;
		}

		/// <summary>
		/// Fixed events: id → its windows, one string each: a speaker digit (0 the player, 1 the
		/// editor, 2 narration) then the talk ("\\@" breaks pages, {0} is the caller's text,
		/// {c} the comic's name).
		/// </summary>
		private static readonly Dictionary<int, string[]> fixedEvent_ = new Dictionary<int, string[]> {
			{ 3, new[] { "1第2话也拜托了。\\@这部作品题材轻快，\n读者很容易读进去。" } },
			{ 4, new[] { "1第2话也拜托了。\\@题材分量适中，\n是很稳的连载。" } },
			{ 5, new[] { "1第2话是关键。\\@题材分量不轻，\n读者需要时间适应。" } },
			{ 6, new[] { "1第2话是关键。\\@这么厚重的题材，\n要让读者跟上可不容易。" } },
			{ 9, new[] { "0终于有出版社认可我了！", "2和出版社的关系\n可以在委托中加深。" } },
			{ 10, new[] { "0这个主题和舞台\n非常相配！\\@一定会受欢迎的。" } },
			{ 11, new[] { "0主题和舞台挺搭的。" } },
			{ 12, new[] { "0主题和舞台\n好像不太搭……" } },
			{ 13, new[] { "0主题和舞台完全不搭……\\@人气会下降吧。" } },
			{ 14, new[] { "1这一话也请定好计划。" } },
			{ 16, new[] { "1「{c}」拜读了。\\@老师很有前途，\n今后请多关照。", "0好的！请多关照！" } },
			{ 17, new[] { "1「{c}」拜读了。\\@今后也请给我们投稿。" } },
			{ 19, new[] { "1上一话的读者排名\n是第{0}名！\\@太厉害了，继续保持！" } },
			{ 20, new[] { "1上一话的读者排名\n是第{0}名。\\@很受欢迎，继续加油。" } },
			{ 21, new[] { "1上一话的读者排名\n是第{0}名。\\@再努力一点吧。" } },
			{ 22, new[] { "1上一话的读者排名\n是第{0}名。\\@有点危险，要加把劲了。" } },
			{ 23, new[] { "1上一话的读者排名\n是第{0}名……\\@再这样下去，\n连载会被腰斩的。" } },
			{ 37, new[] { "1连载定下来了，\n预定{0}话。\\@请开始创作第1话。" } },
			{ 44, new[] { "0编辑对我的信任\n提高了！" } },
			{ 48, new[] { "0咦，找到了一件东西！\\@可以拿来用吧。" } },
			{ 49, new[] { "2被送进了医院。\\@体力不足的时候\n要好好休息。" } },
			{ 56, new[] { "2作品太多了，\n最旧的作品被整理掉了。" } },
			{ 64, new[] { "0新家真不错！\\@在这里也要努力画漫画。" } },
			{ 74, new[] { "1……这次就算休刊一次吧。\\@下次绝对不能再拖了！" } },
			{ 75, new[] { "0开始画了！\\@先来看看漫画的参数吧。" } },
			{ 76, new[] { "0画到最后，\n作品就完成了！" } },
			{ 84, new[] { "1积累的知识起作用了，\n这一话的基础很扎实。" } },
			{ 85, new[] { "1知识发挥了效果，\n读者反响很好！" } },
			{ 86, new[] { "1知识发挥了效果，\n作品的评价提高了。" } },
			{ 87, new[] { "0连载原稿完成了！\\@等编辑来取稿吧。" } },
			{ 93, new[] { "1连载的准备怎么样了？\\@从菜单选「创作漫画」\n就可以开始了。" } },
			{ 94, new[] { "1连载的每一话\n都要定好计划。" } },
			{ 95, new[] { "1读者排名越高，\n单行本就卖得越好。" } },
			{ 96, new[] { "1累了就休息吧，\n住院就麻烦了。" } },
			{ 97, new[] { "1投入知识，\n作品会更有深度。" } },
			{ 98, new[] { "1助手可以帮忙\n提高作品的参数。" } },
			{ 99, new[] { "1主题和舞台相配的话，\n人气会提高。" } },
			{ 100, new[] { "1截稿日一定要遵守哦。" } },
			{ 101, new[] { "1连载到一定话数，\n就能出单行本了。" } },
		};

		/// <summary>Whether fixed event id may run: it is in the table and has not run yet.</summary>
		public bool CheckExeEvent(int id)
		{
			return FixedEventTalk(id) != null && player.fixedEventFlag_[id] == 0;
		}

		private static string[] FixedEventTalk(int id)
		{
			return fixedEvent_.TryGetValue(id, out string[] talk) ? talk : null;
		}

		/// <summary>Runs fixed event id at the end of subEvent.</summary>
		public bool ExeFixedEvent(int id)
		{
			return ExeFixedEvent(subEvent, id, true, string.Empty, null, null);
		}

		/// <summary>
		/// Runs fixed event id into queue (at its end, or in front when flag is false) as a
		/// TYPE_SERIAL_EVENT window, marks it run and returns true; false for an id not in the table.
		/// param and com fill the talk; the editor is pub's, else the open request's.
		/// </summary>
		public bool ExeFixedEvent(Vector queue, int id, bool flag, string param, Comic com, Publisher pub)
		{
			string[] talk = FixedEventTalk(id);
			if (talk == null)
			{
				return false;
			}
			player.fixedEventFlag_[id] = 1;
			if (pub == null && player.requestIndex_ != int.MinValue)
			{
				pub = publishData_[player.myRoad_][player.requestIndex_];
			}
			SerialEvent se = new SerialEvent();
			foreach (string t in talk)
			{
				string text = t.Substring(1).Replace("{0}", param).Replace("{c}", com == null ? string.Empty : com.name_);
				EventWindow w = t[0] == '0' ? EventWindow.CreateTalkWindow(-1, player.headID_, player.bodyID_, player.GetFullName(), new[] { text })
					: t[0] == '1' && pub != null ? EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), new[] { text })
					: EventWindow.CreateTalkWindow(-1, int.MinValue, int.MinValue, string.Empty, new[] { text });
				se.scrWindow_.AddElement(w);
			}
			EventWindow ev = new EventWindow(EventWindow.TYPE_SERIAL_EVENT, -1, id) { seEvent_ = se };
			if (flag)
			{
				queue.AddElement(ev);
			}
			else
			{
				queue.InsertElementAt(ev, 0);
			}
			return true;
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

		private const string SETTING_FILE = "setting.dat";
		private const string SAVE_FILE = "game.dat";
		private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>Field filters of the save: a list of the fields kept, or after "-" the fields left out.</summary>
		private static readonly string[] ALL = { "-" };
		private static readonly string[] SAVE_SKIP = { "-", "systemSettingInfo_", "systemLoadDOGEZAFlag_", "localHighscore_", "netHighscore_",
			"lookHighscore_", "highscoreName_", "netRankPoint_", "subEvent", "popUpMessasge" };
		/// <summary>The changing fields of the tables of SaveTables (the rest is the fixed data).</summary>
		private static readonly string[][] TABLE_KEEP = {
			new string[] { "-", "ID", "name", "magazineName", "editorName_", "headID_", "bodyID_", "payDef_", "maxSerialNum_", "releaseDate_",
				"winnigTerm_", "winnigTermStr_", "nominatTerm_", "nominatTermStr_" },
			new string[] { "Lv", "createNum" },
			new string[] { "Lv", "createNum" },
			new string[] { "settingLv", "settingCreateNum" },
			new string[] { "Lv", "materMaxExpCount_", "meterMaxCount_" },
			new string[] { "getYear_", "getMonth_", "getDate_", "getCompany_" },
			new string[] { "-", "ID", "name", "introduce", "headID", "bodyID", "gender" },
		};
		/// <summary>The value types the save writes; a value's tag is its index + 1 (0 = null).</summary>
		private static readonly Type[] SAVE_TYPES = { typeof(int), typeof(long), typeof(bool), typeof(string), typeof(int[]), typeof(int[][]),
			typeof(int[][][]), typeof(long[]), typeof(string[]), typeof(Vector2D), typeof(Vector), typeof(ObjectBase), typeof(Human),
			typeof(Player), typeof(Comic) };
		private static readonly object saveLock_ = new object();

		/// <summary>A file in GAME_SAVE_DIR (default save/ under the working folder).</summary>
		private static string SavePath(string file)
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			return Path.Combine(string.IsNullOrEmpty(dir) ? "save" : dir, file);
		}

		private static DataOutputStream CreateFile(string file)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(SavePath(file))));
			return new DataOutputStream(File.Create(SavePath(file)));
		}

		/// <summary>Reads the settings file (systemSettingInfo_, highscores, netRankPoint_); a missing or damaged one leaves the defaults.</summary>
		public void LoadSettingData()
		{
			if (!File.Exists(SavePath(SETTING_FILE)))
			{
				return;
			}
			try
			{
				DataInputStream i = new DataInputStream(File.ReadAllBytes(SavePath(SETTING_FILE)));
				int[] info = MyConnection.ReadIntArray(i);
				long[] score = new long[SoftConstants.ROAD_NUM * 3];
				string[] name = new string[SoftConstants.ROAD_NUM];
				for (int m = 0; m < name.Length; m++)
				{
					for (int k = 0; k < 3; k++)
					{
						score[m * 3 + k] = MyConnection.ReadLong(i);
					}
					name[m] = MyConnection.ReadString(i);
				}
				int[][] point = MyConnection.ReadIntDoubleArray(i);
				int dogeza = MyConnection.ReadInt(i);
				if (info.Length != systemSettingInfo_.Length || point.Length != netRankPoint_.Length)
				{
					throw new IOException("设定数据错误");
				}
				systemSettingInfo_ = info;
				for (int m = 0; m < name.Length; m++)
				{
					localHighscore_[m] = score[m * 3];
					netHighscore_[m] = score[m * 3 + 1];
					lookHighscore_[m] = score[m * 3 + 2];
				}
				highscoreName_ = name;
				netRankPoint_ = point;
				systemLoadDOGEZAFlag_ = dogeza;
			}
			catch (Exception e)
			{
				Log.Info("设定读取失败", e);
			}
		}

		/// <summary>Writes the settings file; also called from the ranking worker thread.</summary>
		public void SaveSettingData()
		{
			lock (saveLock_)
			{
				using (DataOutputStream o = CreateFile(SETTING_FILE))
				{
					MyConnection.WriteIntArray(o, systemSettingInfo_);
					for (int m = 0; m < highscoreName_.Length; m++)
					{
						MyConnection.WriteLong(o, localHighscore_[m]);
						MyConnection.WriteLong(o, netHighscore_[m]);
						MyConnection.WriteLong(o, lookHighscore_[m]);
						MyConnection.WriteString(o, highscoreName_[m]);
					}
					MyConnection.WriteIntDoubleArray(o, netRankPoint_);
					MyConnection.WriteInt(o, systemLoadDOGEZAFlag_);
				}
			}
		}

		/// <summary>
		/// Reads the save into player, comics, publishers, tables, rooms and Humans. It is read through
		/// once before anything is taken, so a missing or damaged save changes nothing but
		/// systemSettingInfo_[7] (1: no save, a new game). flag: the game goes on from it, so a missed
		/// deadline that the save does not hold (systemLoadDOGEZAFlag_ 0) is told.
		/// </summary>
		public void LoadSaveData(bool flag)
		{
			try
			{
				byte[] data = File.ReadAllBytes(SavePath(SAVE_FILE));
				ReadSave(new DataInputStream(data), false);
				ReadSave(new DataInputStream(data), true);
			}
			catch (Exception e)
			{
				Log.Info("存档读取失败", e);
				systemSettingInfo_[7] = 1;
				return;
			}
			if (flag && systemLoadDOGEZAFlag_ == 0)
			{
				CanvasEx.ShowDialog("读取", "上次截稿失败后没有存档，\n从之前的存档继续。");
				systemLoadDOGEZAFlag_ = 1;
				SaveSettingData();
			}
		}

		/// <summary>Writes the game to the save, then marks it in the settings ([7] 0, DOGEZA 1).</summary>
		public void SaveData()
		{
			lock (saveLock_)
			{
				using (DataOutputStream o = CreateFile(SAVE_FILE))
				{
					SaveFields(o, this, SAVE_SKIP);
					Array[] tables = SaveTables();
					for (int t = 0; t < tables.Length; t++)
					{
						SaveTable(o, tables[t], TABLE_KEEP[t]);
					}
					MyConnection.WriteInt(o, room_.Length);
					foreach (Room[] col in room_)
					{
						MyConnection.WriteInt(o, col.Length);
						foreach (Room r in col)
						{
							SaveFields(o, r, ALL);
							SaveTable(o, r.obj_, ALL);
						}
					}
				}
			}
			systemSettingInfo_[7] = 0;
			systemLoadDOGEZAFlag_ = 1;
			SaveSettingData();
		}

		/// <summary>The data tables whose changing fields (TABLE_KEEP) are saved.</summary>
		private Array[] SaveTables()
		{
			return new Array[] { publishData_, comTheme_, comStage_, comSetting_, objData_, trophyList_, assiData_ };
		}

		/// <summary>One pass over the save; apply false only reads it through. The house is rebuilt from its layout, then its rooms and objects are read over it.</summary>
		private void ReadSave(DataInputStream i, bool apply)
		{
			LoadFields(i, apply ? this : null, SAVE_SKIP);
			Array[] tables = SaveTables();
			for (int t = 0; t < tables.Length; t++)
			{
				ReadTable(i, apply ? tables[t] : null, TABLE_KEEP[t]);
			}
			if (apply)
			{
				int[][][] set = roomSet[player.stateList[11]];
				room_ = new Room[set.Length][];
				for (int ax = 0; ax < set.Length; ax++)
				{
					room_[ax] = new Room[set[ax].Length];
					for (int ay = 0; ay < set[ax].Length; ay++)
					{
						room_[ax][ay] = new Room(ax, ay, set[ax][ay]);
					}
				}
			}
			for (int ax = 0, n = MyConnection.ReadInt(i); ax < n; ax++)
			{
				for (int ay = 0, m = MyConnection.ReadInt(i); ay < m; ay++)
				{
					Room r = apply ? GetRoom(ax, ay) : null;
					LoadFields(i, r, ALL);
					ReadTable(i, r == null ? null : r.obj_, ALL);
				}
			}
		}

		private static bool Keep(string[] keep, string name)
		{
			return keep[0] == "-" ? Array.IndexOf(keep, name) < 0 : Array.IndexOf(keep, name) >= 0;
		}

		/// <summary>The kept fields of obj that hold a saved type, each as its name and value; a null name ends them.</summary>
		private static void SaveFields(DataOutputStream o, object obj, string[] keep)
		{
			foreach (FieldInfo f in obj == null ? new FieldInfo[0] : obj.GetType().GetFields(FIELDS))
			{
				object v = f.GetValue(obj);
				if (!f.IsInitOnly && Keep(keep, f.Name) && (v == null || Array.IndexOf(SAVE_TYPES, v.GetType()) >= 0))
				{
					MyConnection.WriteString(o, f.Name);
					WriteValue(o, v);
				}
			}
			MyConnection.WriteString(o, null);
		}

		/// <summary>Reads what SaveFields wrote into the kept fields of obj (obj null: reads only).</summary>
		private static void LoadFields(DataInputStream i, object obj, string[] keep)
		{
			for (string name = MyConnection.ReadString(i); name != null; name = MyConnection.ReadString(i))
			{
				object v = ReadValue(i);
				FieldInfo f = obj == null ? null : obj.GetType().GetField(name, FIELDS);
				if (f != null && !f.IsInitOnly && Keep(keep, name) && (v == null ? !f.FieldType.IsValueType : f.FieldType.IsInstanceOfType(v)))
				{
					f.SetValue(obj, v);
				}
			}
		}

		/// <summary>A table of objects (arrays of arrays allowed): the count, then per element its fields.</summary>
		private static void SaveTable(DataOutputStream o, Array t, string[] keep)
		{
			MyConnection.WriteInt(o, t == null ? 0 : t.Length);
			for (int k = 0; t != null && k < t.Length; k++)
			{
				object e = t.GetValue(k);
				MyConnection.WriteBool(o, e is Array);
				if (e is Array)
				{
					SaveTable(o, (Array)e, keep);
				}
				else
				{
					SaveFields(o, e, keep);
				}
			}
		}

		private static void ReadTable(DataInputStream i, Array t, string[] keep)
		{
			for (int k = 0, n = MyConnection.ReadInt(i); k < n; k++)
			{
				object e = t != null && k < t.Length ? t.GetValue(k) : null;
				if (MyConnection.ReadBool(i))
				{
					ReadTable(i, e as Array, keep);
				}
				else
				{
					LoadFields(i, e, keep);
				}
			}
		}

		/// <summary>A value of SAVE_TYPES (or null): its tag, then its data. A Vector keeps the elements of saved types.</summary>
		private static void WriteValue(DataOutputStream o, object v)
		{
			int tag = v == null ? 0 : Array.IndexOf(SAVE_TYPES, v.GetType()) + 1;
			MyConnection.WriteInt(o, tag);
			switch (tag)
			{
			case 1: MyConnection.WriteInt(o, (int)v); break;
			case 2: MyConnection.WriteLong(o, (long)v); break;
			case 3: MyConnection.WriteBool(o, (bool)v); break;
			case 4: MyConnection.WriteString(o, (string)v); break;
			case 5: MyConnection.WriteIntArray(o, (int[])v); break;
			case 6: MyConnection.WriteIntDoubleArray(o, (int[][])v); break;
			case 7:
			case 8:
			case 9:
				MyConnection.WriteInt(o, ((Array)v).Length);
				foreach (object e in (Array)v)
				{
					WriteValue(o, e);
				}
				break;
			case 10: ((Vector2D)v).Save(o); break;
			case 11:
				Vector list = new Vector();
				for (int k = 0; k < ((Vector)v).Size(); k++)
				{
					object e = ((Vector)v).ElementAt(k);
					if (e == null || Array.IndexOf(SAVE_TYPES, e.GetType()) >= 0)
					{
						list.AddElement(e);
					}
				}
				MyConnection.WriteInt(o, list.Size());
				for (int k = 0; k < list.Size(); k++)
				{
					WriteValue(o, list.ElementAt(k));
				}
				break;
			case 12: ((ObjectBase)v).SaveParamUp(o); break;
			case 13: ((Human)v).Save(o); break;
			case 14:
			case 15: SaveFields(o, v, ALL); break;
			}
		}

		private static object ReadValue(DataInputStream i)
		{
			int tag = MyConnection.ReadInt(i);
			switch (tag)
			{
			case 0: return null;
			case 1: return MyConnection.ReadInt(i);
			case 2: return MyConnection.ReadLong(i);
			case 3: return MyConnection.ReadBool(i);
			case 4: return MyConnection.ReadString(i);
			case 5: return MyConnection.ReadIntArray(i);
			case 6: return MyConnection.ReadIntDoubleArray(i);
			case 7:
			case 8:
			case 9:
				Array a = Array.CreateInstance(SAVE_TYPES[tag - 1].GetElementType(), MyConnection.ReadInt(i));
				for (int k = 0; k < a.Length; k++)
				{
					a.SetValue(ReadValue(i), k);
				}
				return a;
			case 10:
				Vector2D p = new Vector2D();
				p.Load(i);
				return p;
			case 11:
				Vector list = new Vector();
				for (int k = 0, n = MyConnection.ReadInt(i); k < n; k++)
				{
					list.AddElement(ReadValue(i));
				}
				return list;
			case 12: return ObjectBase.LoadParamUp(i);
			case 13:
				Human h = new Human();
				h.Load(i);
				return h;
			case 14:
			case 15:
				object r = Activator.CreateInstance(SAVE_TYPES[tag - 1]);
				LoadFields(i, r, ALL);
				return r;
			}
			throw new IOException("存档数据错误");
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
