/*
 * Drives one character that moves between the rooms held in the shared AppData: it draws the
 * character from static head and body sprite tables, picks an activity program on each clock tick,
 * and walks it along fixed per-room walk points. ForwardClockProcess is the per-tick entry point.
 * It chooses proExeNum_, resets step state through StateInit when the choice changes, and runs
 * ProSleepMode, ProRestMode or ProCreate. Those programs set walkGoalPos_ and moveScrNum_, and
 * MoveProcess then follows the goal through Move one step per call. FrmProcess records the
 * position every frame so that Draw, GetDrawX and GetDrawY can smooth what is drawn. Save and Load
 * write and read the same fields in the same order, so both must change together.
 */
namespace objects
{
	using System;
	using kairo.unity.util;
	using java.io;
	using java.lang;
	using java.util;
	using main;
	using mySystem;
	using mySystem.io;
	using mySystem.lib.counter;
	using mySystem.lib.geom;
	using mySystem.lib.graphics;
	using mySystem.resource;
	using mySystem.ui;
	using kairo.unity.ui;
	using form;
	using resource;
	using script;

	public class Human
	{
		/// <summary>
		/// Three groups of ids. The third group holds 37, 38 and 39, the same values as EX_KAIRO,
		/// EX_CHINPAN and EX_PANDA, which GetExHumanHead treats specially. The first group skips 2,
		/// 12, 17 and 18, and the second skips 35; exHeadImgID includes those values.
		/// </summary>
		public static readonly int[][] headImgID = new int[][]
		{
			new int[]
			{
				0,
				1,
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				11,
				13,
				14,
				15,
				16,
				19
			},
			new int[]
			{
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				31,
				32,
				33,
				34,
				36
			},
			new int[]
			{
				37,
				38,
				39
			}
		};
		/// <summary>
		/// Holds the same values, group for group, as headImgID, but as a separate table for body
		/// ids.
		/// </summary>
		public static readonly int[][] bodyImgID = new int[][]
		{
			new int[]
			{
				0,
				1,
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				11,
				13,
				14,
				15,
				16,
				19
			},
			new int[]
			{
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				31,
				32,
				33,
				34,
				36
			},
			new int[]
			{
				37,
				38,
				39
			}
		};
		/// <summary>
		/// Two unbroken runs of ids, 0 to 19 and 20 to 36. The EX ids 37 to 39 appear in neither
		/// run.
		/// </summary>
		public static readonly int[][] exBodyImgID = new int[][]
		{
			new int[]
			{
				0,
				1,
				2,
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				11,
				12,
				13,
				14,
				15,
				16,
				17,
				18,
				19
			},
			new int[]
			{
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				31,
				32,
				33,
				34,
				35,
				36
			}
		};
		/// <summary>
		/// Holds the same values as exBodyImgID, but for head ids.
		/// </summary>
		public static readonly int[][] exHeadImgID = new int[][]
		{
			new int[]
			{
				0,
				1,
				2,
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				11,
				12,
				13,
				14,
				15,
				16,
				17,
				18,
				19
			},
			new int[]
			{
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				31,
				32,
				33,
				34,
				35,
				36
			}
		};
		/// <summary>
		/// Indexed as [animation state][frame][sprite], with the state numbers given by the ANIM_
		/// constants (0 to 20). In each MySprite the first argument is the part: 0 is a head drawn
		/// from headImg_ and 1 is a body drawn from bodyImg_. The last two arguments are width and
		/// height. The sitting states 8 and 10 have three frames that differ only in the head's
		/// source column; HeadAngleChange turns the head by setting the frame index to 0, 1 or 2.
		/// State 12 has a single sprite, which Draw handles separately. States 14 and 16 hold one
		/// empty frame.
		/// </summary>
		public static readonly MySprite[][][] animList = new MySprite[][][]
		{
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, 0, 0, 0, 24, 27),
					new MySprite(0, 1, -17, 0, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 1, 0, 0, 24, 6),
					new MySprite(1, 0, 6, 0, 6, 24, 21),
					new MySprite(0, 1, -16, 0, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, 0, 0, 0, 24, 27),
					new MySprite(0, 1, -17, 0, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 0, 24, 0, 24, 27),
					new MySprite(0, 1, -16, 0, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 0, 0, 0, 24, 27),
					new MySprite(0, 1, -17, 0, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 1, 0, 48, 0, 24, 27),
					new MySprite(0, 1, -16, 0, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, 0, 72, 0, 24, 27),
					new MySprite(0, 3, -17, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 1, 72, 0, 24, 6),
					new MySprite(1, 0, 6, 72, 6, 24, 21),
					new MySprite(0, 3, -16, 22, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, 0, 72, 0, 24, 27),
					new MySprite(0, 3, -17, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 0, 96, 0, 24, 27),
					new MySprite(0, 3, -16, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 0, 72, 0, 24, 27),
					new MySprite(0, 3, -17, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 1, 0, 120, 0, 24, 27),
					new MySprite(0, 3, -16, 22, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, 0, 0, 27, 24, 27),
					new MySprite(0, 0, -18, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 1, 0, 27, 24, 6),
					new MySprite(1, 0, 6, 0, 33, 24, 21),
					new MySprite(0, 0, -17, 44, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, 0, 0, 27, 24, 27),
					new MySprite(0, 0, -18, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 1, 0, 24, 27, 24, 27),
					new MySprite(0, 0, -17, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 0, 0, 27, 24, 27),
					new MySprite(0, 0, -18, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 1, 0, 48, 27, 24, 27),
					new MySprite(0, 0, -17, 44, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, 0, 72, 27, 24, 27),
					new MySprite(0, 3, -18, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 1, 72, 27, 24, 6),
					new MySprite(1, 0, 6, 72, 33, 24, 21),
					new MySprite(0, 3, -17, 66, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, -1, 0, 72, 27, 24, 27),
					new MySprite(0, 2, -18, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, -1, 0, 96, 27, 24, 27),
					new MySprite(0, 2, -17, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, -1, 0, 72, 27, 24, 27),
					new MySprite(0, 2, -18, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 0, 0, 120, 27, 24, 27),
					new MySprite(0, 2, -17, 66, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 19, -6, 0, 54, 24, 18),
					new MySprite(0, 20, -23, 0, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 19, -6, 0, 54, 24, 18),
					new MySprite(0, 20, -23, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 19, -6, 0, 54, 24, 18),
					new MySprite(0, 20, -22, 22, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(0, 20, -22, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 24, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 20, -22, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 24, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 21, -20, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 48, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 21, -19, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 72, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 21, -20, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 48, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 21, -19, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 72, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 21, -20, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 48, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 21, -19, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 72, 54, 24, 18)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 40, 1, 0, 73, 24, 31),
					new MySprite(0, 42, -10, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 40, 1, 0, 73, 24, 31),
					new MySprite(0, 41, -9, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 40, 1, 0, 73, 24, 31),
					new MySprite(0, 41, -9, 44, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 38, 1, 24, 73, 24, 31),
					new MySprite(0, 42, -9, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 38, 1, 24, 73, 24, 31),
					new MySprite(0, 42, -9, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 38, 1, 48, 73, 24, 31),
					new MySprite(0, 42, -9, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 39, 1, 72, 73, 24, 31),
					new MySprite(0, 41, -8, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 38, 1, 48, 73, 24, 31),
					new MySprite(0, 42, -9, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 39, 1, 72, 73, 24, 31),
					new MySprite(0, 41, -8, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 38, 1, 48, 73, 24, 31),
					new MySprite(0, 42, -9, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 39, 1, 72, 73, 24, 31),
					new MySprite(0, 41, -8, 66, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(0, 66, 0, 90, 3, 16, 17)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 27, -21, 96, 54, 24, 27),
					new MySprite(0, 29, -38, 22, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[0]
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 0, -7, 120, 54, 24, 27),
					new MySprite(0, 0, -25, 44, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[0]
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 25, -22, 72, 0, 24, 27),
					new MySprite(0, 28, -39, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 25, -22, 72, 0, 24, 27),
					new MySprite(0, 28, -39, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 26, -22, 96, 54, 24, 27),
					new MySprite(0, 28, -39, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 26, -22, 96, 54, 24, 27),
					new MySprite(0, 28, -39, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 26, -22, 96, 54, 24, 27),
					new MySprite(0, 28, -39, 22, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 25, -22, 72, 0, 24, 27),
					new MySprite(0, 28, -39, 22, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, -5, -5, 0, 27, 24, 27),
					new MySprite(0, -4, -23, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, -5, -5, 0, 27, 24, 27),
					new MySprite(0, -4, -23, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, -4, -5, 120, 54, 24, 27),
					new MySprite(0, -4, -23, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, -4, -5, 120, 54, 24, 27),
					new MySprite(0, -4, -23, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, -4, -5, 120, 54, 24, 27),
					new MySprite(0, -4, -23, 44, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, -5, -5, 0, 27, 24, 27),
					new MySprite(0, -4, -23, 44, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(1, 38, 0, 48, 73, 24, 31),
					new MySprite(0, 41, -9, 66, 0, 22, 22)
				},
				new MySprite[]
				{
					new MySprite(1, 39, 0, 72, 73, 24, 31),
					new MySprite(0, 40, -8, 66, 0, 22, 22)
				}
			},
			new MySprite[][]
			{
				new MySprite[]
				{
					new MySprite(0, 21, -20, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 48, 54, 24, 18)
				},
				new MySprite[]
				{
					new MySprite(0, 21, -19, 0, 0, 22, 22),
					new MySprite(1, 19, -6, 72, 54, 24, 18)
				}
			}
		};
		/// <summary>
		/// Nine text labels indexed from 0.
		/// </summary>
		public static readonly string[] stateList = new string[]
		{
			"无",
			"走向桌子",
			"在桌子",
			"走向被窝",
			"睡觉",
			"执笔中",
			"走向玄关",
			"家外",
			"步行中"
		};
		public const int IMG_TYPE_MAN = 0;
		public const int IMG_TYPE_WOMAN = 1;
		/// <summary>
		/// IMG_TYPE_EX is 2, the index of the id group that holds the EX heads 37 to 39.
		/// </summary>
		public const int IMG_TYPE_EX = 2;
		public const int EX_KAIRO = 37;
		public const int EX_CHINPAN = 38;
		public const int EX_PANDA = 39;
		/// <summary>
		/// Sizes in pixels. Head parts in animList are 22 by 22 and body parts are 24 wide.
		/// GetFootPos uses half the body width (12) and the body height (27) as the foot's offset
		/// from pos_.
		/// </summary>
		public const int BODY_W = 24;
		public const int BODY_H = 27;
		public const int HEAD_W = 22;
		public const int HEAD_H = 22;
		public const int DRAW_HEAD = 0;
		public const int DRAW_BODY = 1;
		/// <summary>
		/// Indices into animList. States 0 to 7 are the stand and walk pairs that GetwalkCheck
		/// treats as walking, and each odd one is the walk form of the even one before it. Indices
		/// 14 and 16 have no constant here.
		/// </summary>
		public const int ANIM_RIGHT_DOWN_STOP = 0;
		public const int ANIM_RIGHT_DOWN_WALK = 1;
		public const int ANIM_LEFT_DOWN_STOP = 2;
		public const int ANIM_LEFT_DOWN_WALK = 3;
		public const int ANIM_RIGHT_UP_STOP = 4;
		public const int ANIM_RIGHT_UP_WALK = 5;
		public const int ANIM_LEFT_UP_STOP = 6;
		public const int ANIM_LEFT_UP_WALK = 7;
		public const int ANIM_RIGHT_SIT = 8;
		public const int ANIM_RIGHT_DRAW = 9;
		public const int ANIM_LEFT_SIT = 10;
		public const int ANIM_LEFT_DRAW = 11;
		public const int ANIM_SLEEP = 12;
		public const int ANIM_GRIP_DOWN = 13;
		public const int ANIM_GRIP_TOP = 15;
		public const int ANIM_GRIP_WAIT_DOWN = 17;
		public const int ANIM_GRIP_WAIT_TOP = 18;
		public const int ANIM_EVENT_LEFT_DRAW = 19;
		public const int ANIM_EVENT_RIGHT_DRAW = 20;
		/// <summary>
		/// Not a real row of animList. ChangeAnimeState turns it into the stop state that matches
		/// the current walk direction, for example 5 into 4. AssistantCreatePro stores it in
		/// nextAnimState so that arrival ends in a standing pose.
		/// </summary>
		public const int ANIM_WALK_STOP = int.MinValue;
		public const int STATE_NONE = 0;
		public const int STATE_ON_DESK = 1;
		public const int STATE_SLEEPING = 2;
		public const int STATE_DRAW = 3;
		public const int STATE_OUT_HOME = 4;
		public const int STATE_WALK = 5;
		public const int STATE_NEAR_SOME = 6;
		/// <summary>
		/// Values of defType_. 0 is the character driven as the player, set by GetDefType callers
		/// and checked in many branches as a raw number, and 1 is an assistant set up by
		/// AssistantInit.
		/// </summary>
		public const int DEF_TYPE_PLAYER = 0;
		public const int DEF_TYPE_ASSISTANT = 1;
		public const int DEF_TYPE_PERSON = 2;
		public const int MOVE_DEF_WAIT = 5;
		public const int WALK_TARGET_TYPE_OBJ = 0;
		public const int WALK_TARGET_TYPE_HUMAN = 1;
		/// <summary>
		/// Shared by every call of the static DrawHuman overload that counts frames itself, so all
		/// those drawings advance one common frame index.
		/// </summary>
		public static Counter counter_ = new Counter(6);
		/// <summary>
		/// Values of proExeNum_, chosen in ForwardClockProcess. No case in its switch handles 3, so
		/// nothing runs while it is set.
		/// </summary>
		public const int PRO_SLEEP_MODE = 0;
		public const int PRO_REST_MODE = 1;
		public const int PRO_CREATE_MODE = 2;
		public const int PRO_JOB = 3;
		private const int CREATE_MODE_GO_DESK = 0;
		private const int CREATE_MODE_CREATE = 1;
		private const int CREATE_MODE_TEACHER = 2;
		/// <summary>
		/// These line up with the commonStep_ values in ProSleepMode: 0 starts a walk, 1 sleeps
		/// each hour, and 2 waits for an assistant to reach the door.
		/// </summary>
		public const int SLEEP_MODE_GO_BED = 0;
		public const int SLEEP_MODE_SLEEP = 1;
		public const int SLEEP_MODE_OUT_HOME = 2;
		/// <summary>
		/// These line up with the commonStep_ values in ProRestMode, which moves from 0 through 3
		/// and then back to 0.
		/// </summary>
		public const int REST_MODE_GO_DESK = 0;
		public const int REST_MODE_DESK_WAIT = 1;
		public const int REST_MODE_GO_SOME = 2;
		public const int REST_MODE_SOME_MOVE = 3;
		/// <summary>
		/// Values of moveScrNum_. 0 is idle, 1 plans the next leg, 2 crosses toward an entry point
		/// in a neighbouring room, and 3 walks inside the goal room.
		/// </summary>
		public const int MOVE_SCR_NONE = 0;
		public const int MOVE_SCR_MOVE_START = 1;
		public const int MOVE_SCR_MOVE_GOAL_ROOM = 2;
		public const int MOVE_SCR_MOVE_ROOM = 3;
		/// <summary>
		/// Values of speedType_, picked by walking distance in MoveProcess. Move scales the step by
		/// 1.0, 1.2 or 1.25 for them.
		/// </summary>
		private const int SPEED_S = 0;
		private const int SPEED_M = 1;
		private const int SPEED_L = 2;
		/// <summary>
		/// Values of assiMode_, read by AssistantCreatePro. Mode 2 has no branch there and returns
		/// false, like mode 0.
		/// </summary>
		public const int ASSI_MODE_NONE = 0;
		public const int ASSI_MODE_GO_PLAYER = 1;
		public const int ASSI_MODE_CATCH = 2;
		public const int ASSI_MODE_RETURN_DESK = 3;
		public const int ASSI_MODE_CREATE = 4;
		/// <summary>
		/// Used only as the source for CanvasEx random numbers and square roots.
		/// </summary>
		private Canvas gc_ = Canvas.GetInstance();

		/// <summary>
		/// The shared AppData singleton. It holds rooms, objects, the player data and the other
		/// Human instances, all of which this class reads and changes.
		/// </summary>
		private AppData ap_ = AppData.GetInstance();

		/// <summary>
		/// Its pass count is the current frame index into animList[animState_]. Several methods
		/// reset it when the index would run past the frame count.
		/// </summary>
		private Counter animCount = new Counter(2);

		/// <summary>
		/// Only saved and loaded in this class.
		/// </summary>
		public Counter sleepAnimCount = new Counter(6);

		public string name_ = string.Empty;

		/// <summary>
		/// Top-left position in fixed point: pixel values are multiplied by 4096, so the starting
		/// value 491520 is 120 pixels on each axis.
		/// </summary>
		public Vector2D pos_ = new Vector2D(491520, 491520);

		public Vector2D Apos_ = new Vector2D();

		public Vector2D speed_ = new Vector2D();

		/// <summary>
		/// int.MinValue means no assistant. Otherwise it is compared with deskRegistNum_ to find
		/// the desk and seat registered to this assistant.
		/// </summary>
		public int assistantID_ = int.MinValue;

		/// <summary>
		/// Pixel position of the object last passed to SetNextAnime. On arrival MoveProcess copies
		/// it into drawPos_.
		/// </summary>
		private Vector2D drawTmpPos_ = new Vector2D(int.MinValue, int.MinValue);

		/// <summary>
		/// Pixel position used by Draw and GetPos whenever animState_ is not a walk state, for
		/// example while sitting at a desk.
		/// </summary>
		public Vector2D drawPos_ = new Vector2D(int.MinValue, int.MinValue);

		/// <summary>
		/// Pixel target for the feet, not the top-left corner, because MoveProcess compares it with
		/// GetFootPos.
		/// </summary>
		public Vector2D walkGoalPos_ = new Vector2D();

		/// <summary>
		/// World pixel position of the walk point the route heads for. It can be set to null while
		/// searching for a room entry, which is why Save substitutes an empty vector.
		/// </summary>
		private Vector2D rootGoalPos_ = new Vector2D();

		/// <summary>
		/// World pixel position of the walk point currently being walked to.
		/// </summary>
		private Vector2D rootNextPos_ = new Vector2D();

		/// <summary>
		/// Index of the walk point reached last. It selects the row of AppData.roomWalkPosIndex
		/// that lists the next candidate points.
		/// </summary>
		private int moveOldArray_ = int.MinValue;

		/// <summary>
		/// Arrival radius in pixels. MoveProcess widens it by 13/10 (20 becomes 26) when
		/// walkTargetType_ is 1.
		/// </summary>
		private int viewArea_ = 20;

		public int MOVE_DEF_SPEED = 4;

		/// <summary>
		/// Calls left until HeadAngleChange picks a new angle. StateInit sets it to 0, so the first
		/// call after a program change picks at once.
		/// </summary>
		private int headAngleCount_ = 30;

		/// <summary>
		/// Room grid position of the object being watched. Together with watchObjIndex_ it is
		/// resolved through ap_.GetRoomObj, so the lookup follows the live object instead of
		/// keeping a reference.
		/// </summary>
		public Vector2D watchObjRoomPos_ = new Vector2D();

		public int watchObjIndex_ = int.MinValue;

		/// <summary>
		/// int.MinValue means no balloon. Values of 100 and above are drawn from a grid image, and
		/// lower values come from ObjectBase.balloonList.
		/// </summary>
		public int balloonType_ = int.MinValue;

		/// <summary>
		/// Set to 0 in the morning branches of ProCreate and ProRestMode and back to 1 on the next
		/// step. StateInit also sets it to 1.
		/// </summary>
		public int assiGoingWorkFlag_ = 1;

		/// <summary>
		/// Pending parameter gains, one slot per kind. ProCreate adds to them each hour and turns
		/// one non-zero slot at a time into a popup object.
		/// </summary>
		public int[] comicAddParamTmp_ = new int[5];

		/// <summary>
		/// A three-slot ring buffer of pixel (x, y) samples, filled by RecordPosition and averaged
		/// by GetDrawX and GetDrawY.
		/// </summary>
		private int[][] positionList_ = JTool.MakeArray<int[][]>(new int[]
		{
			3,
			2
		});

		/// <summary>
		/// Blink counter for the boost overlay in Draw, which alternates between two source
		/// columns.
		/// </summary>
		private Counter flameCount_ = new Counter(2);

		/// <summary>
		/// Progress marker written inside ProRestMode and ScrSomeMove, printed by ToString and by
		/// the ScrSomeMove catch block.
		/// </summary>
		private int errLine_;

		public int animState_;

		/// <summary>
		/// Animation applied when MoveProcess reaches the goal, chosen by SetNextAnime from the
		/// target object.
		/// </summary>
		public int nextAnimState;

		/// <summary>
		/// When set, ForwardClockProcess forces the sleep program. Sleep time clears it along with
		/// restDown_.
		/// </summary>
		public bool sleepDown_;

		/// <summary>
		/// When set, ForwardClockProcess forces the rest program even while the player is creating.
		/// </summary>
		public bool restDown_;

		/// <summary>
		/// Set to 4 while the character is out of sight; Draw hides it in that state. The programs
		/// set 1, 2 and 6 while waiting, sleeping and watching.
		/// </summary>
		public int actionState;

		/// <summary>
		/// Copied into actionState by ForwardClockProcess only on a tick where commonStep_ changes,
		/// and then cleared.
		/// </summary>
		public int nextActionState;

		public int bodyID_;

		public int headID_;

		private int defType_;

		public int gender_;

		/// <summary>
		/// Position in the human list, used to stagger reappearance: moveWait_ becomes (arrayID_ +
		/// 1) * 5, so index 2 waits 15 calls.
		/// </summary>
		public int arrayID_;

		/// <summary>
		/// Draw shows nothing while this is non-zero. MoveProcess counts it down before a walk
		/// starts, except for assistants during sleep time.
		/// </summary>
		public int moveWait_;

		/// <summary>
		/// One entry per walk point of the current room. 1 means the point may still be chosen on
		/// this trip, and 0 means it was already used. GetNearPoint builds it, and resets refill it
		/// with 1.
		/// </summary>
		private int[] rootHistory_;

		/// <summary>
		/// Head direction 0, 1 or 2, used directly as the frame index of the sitting animations.
		/// </summary>
		private int headAngle;

		/// <summary>
		/// 1 makes MoveProcess widen the arrival radius and makes Move stop 15 pixels short. It
		/// returns to 0 once a move ends.
		/// </summary>
		public int walkTargetType_;

		/// <summary>
		/// Frames the balloon stays after its delay. FrmProcess counts it down and sets it to
		/// int.MinValue when it clears.
		/// </summary>
		public int balloonLife_;

		/// <summary>
		/// Frames before the balloon appears. Draw shows the balloon only once this reaches 0.
		/// </summary>
		public int balloonWait_;

		/// <summary>
		/// Watch time per [defType][objType], built with eight rows in the constructors.
		/// ScrSomeMove adds 20 per game minute and completes a cycle at each multiple of 640.
		/// </summary>
		public int[][] watchItemTime_;

		/// <summary>
		/// Only cleared in StateInit within this class.
		/// </summary>
		public bool materDrawFlag_;

		/// <summary>
		/// Countdown of how many more rest picks go to the first seat found. When it goes below 0,
		/// ScrGoSome picks the least-watched object and redraws this count.
		/// </summary>
		public int deskWatchCount_;

		/// <summary>
		/// Only saved and loaded in this class.
		/// </summary>
		private int assiAddDoorCount_;

		/// <summary>
		/// Game hours between an assistant's parameter popups; the interval is reset to (150 -
		/// param_[0]) / 15.
		/// </summary>
		private int assiCreateWait_;

		/// <summary>
		/// The popup created last. While it is set, no queued gain is turned into a popup and a
		/// comic cannot complete.
		/// </summary>
		public ObjectBase comicAddParamObj_;

		/// <summary>
		/// Speed class 0 to 2, chosen when a leg is planned.
		/// </summary>
		private int speedType_;

		/// <summary>
		/// 0 when the character was already at the goal on arrival. 1 or more after it had to walk
		/// there, in which case MoveProcess holds the arrival for five more calls.
		/// </summary>
		public int arriveGoalWait_;

		/// <summary>
		/// Slot that RecordPosition writes next.
		/// </summary>
		private int positionIndex_;

		/// <summary>
		/// Number of filled samples, at most 3.
		/// </summary>
		private int positionListNum_;

		/// <summary>
		/// Active program: 0 sleep, 1 rest, 2 create, 3 none of these.
		/// </summary>
		public int proExeNum_;

		/// <summary>
		/// Step within the active program. StateInit resets it to 0.
		/// </summary>
		public int commonStep_;

		/// <summary>
		/// Progress marker logged when GetPos throws.
		/// </summary>
		private int getPosErrLine_;

		private int testCount_;

		/// <summary>
		/// Game minutes left waiting at the desk; it is reduced by 10 on each forward minute.
		/// </summary>
		private int restModeDeskWaitTime_;

		/// <summary>
		/// Game minutes left watching an object. ScrSomeMove reduces it only for objects whose
		/// watchPlayerFlag_ is 1.
		/// </summary>
		private int restModeSomeMoveTime_;

		/// <summary>
		/// Set to 0 after a watch finishes and back to 1 on the next step 0. That step passes the
		/// comparison to ScrGoDesk as its flag.
		/// </summary>
		private int restModeReturnDesk_ = 1;

		/// <summary>
		/// int.MinValue means no balloon chosen yet for this watch, and -99 means the roll decided
		/// to show none. Either way ScrSomeMove rolls only once.
		/// </summary>
		public int restModeBalloon_ = int.MinValue;

		/// <summary>
		/// The last commonStep_ seen by ProRestMode, so rootHistory_ is refilled exactly when the
		/// step changes.
		/// </summary>
		private int restModeOldStep_ = int.MinValue;

		/// <summary>
		/// Movement phase, see the MOVE_SCR_ constants. ProRestMode, and ProCreate's assistant
		/// branch, wait until it returns to 0.
		/// </summary>
		public int moveScrNum_;

		/// <summary>
		/// Only saved and loaded in this class.
		/// </summary>
		public int moveTime_;

		/// <summary>
		/// Set to 3 when a leg is planned. Move then runs at 60 percent speed until this counts
		/// down to 0.
		/// </summary>
		private int moveStartWait_;

		/// <summary>
		/// Count of caught walk errors. The detailed debug text is logged only for the first three.
		/// </summary>
		private int errCount_;

		public int assiMode_;

		/// <summary>
		/// Calls spent beside the player's desk before handing over. It counts down from 10, so the
		/// handover happens on the eleventh call in range.
		/// </summary>
		private int assiCatchWait_ = 10;

		/// <summary>
		/// One buffer shared by every Human and overwritten by each GetPos call. A caller that
		/// keeps the result across another call must copy it.
		/// </summary>
		private static Vector2D retPos_ = new Vector2D();

		/// <summary>
		/// One shared buffer returned by GetFootPos, with the same copy rule as retPos_.
		/// </summary>
		private static Vector2D footPos_ = new Vector2D();

		/// <summary>
		/// Leaves watchItemTime_ null; AssistantInit or Load fills it before the watch code runs.
		/// </summary>
		public Human()
		{
		}

		/// <summary>
		/// Builds the player's character. It copies the looks from ap_.player and allocates
		/// watchItemTime_ with one row per object defType.
		/// </summary>
		public Human(int defType)
		{
			this.name_ = "主角";
			this.defType_ = defType;
			this.bodyID_ = this.ap_.player.bodyID_;
			this.headID_ = this.ap_.player.headID_;
			// First pick count for ScrGoSome, somewhere from 4 to 8.
			this.deskWatchCount_ = CanvasEx.GetRand(this.gc_, 4, 8);
			this.watchItemTime_ = new int[8][];
			for (int i = 0; i < this.watchItemTime_.Length; i++)
			{
				// Rows 2 and 4 are sized from the item and room draw tables. Every other row uses
				// the matching RoomObject.objList entry, so row i has one slot per objType of
				// defType i.
				if (i == 2)
				{
					this.watchItemTime_[i] = new int[RoomObject.itemDrawInfo.Length];
				}
				else if (i == 4)
				{
					this.watchItemTime_[i] = new int[RoomObject.roomDrawInfo.Length];
				}
				else
				{
					this.watchItemTime_[i] = new int[RoomObject.objList[i].Length];
				}
			}
		}

		/// <summary>
		/// Reports program, step and progress marker, for example Human:1:3:113.
		/// </summary>
		public override string ToString()
		{
			return string.Concat(new object[]
			{
				"Human:",
				this.proExeNum_,
				":",
				this.commonStep_,
				":",
				this.errLine_
			});
		}

		public int GetDefType()
		{
			return this.defType_;
		}

		/// <summary>
		/// Stores the current pixel position in the ring and advances the slot. With three slots
		/// the fourth call overwrites the first sample.
		/// </summary>
		public void RecordPosition()
		{
			this.positionList_[this.positionIndex_][0] = this.pos_.x / 4096;
			this.positionList_[this.positionIndex_][1] = this.pos_.y / 4096;
			this.positionListNum_++;
			if (this.positionListNum_ > this.positionList_.Length)
			{
				this.positionListNum_ = this.positionList_.Length;
			}
			this.positionIndex_ = (this.positionIndex_ + 1) % this.positionList_.Length;
		}

		/// <summary>
		/// Averages the stored x samples, newest first. If the average is more than 20 pixels from
		/// the current x, it returns the current x. For samples 100, 102 and 104 with a current x
		/// of 104 the result is 102. After a jump from 100 to 300 the average 166 is 134 pixels
		/// off, so 300 is returned.
		/// </summary>
		public int GetDrawX()
		{
			int num = 0;
			for (int i = 0; i < this.positionListNum_; i++)
			{
				num += this.positionList_[(this.positionIndex_ + this.positionList_.Length - i - 1) % this.positionList_.Length][0];
			}
			// With no samples the sum stays 0 and is not divided, so the 20-pixel check then
			// decides between 0 and the current position.
			if (this.positionListNum_ > 0)
			{
				num /= this.positionListNum_;
			}
			int num2 = num - this.pos_.x / 4096;
			if (num2 < -20 || 20 < num2)
			{
				num = this.pos_.x / 4096;
			}
			return num;
		}

		/// <summary>
		/// Same smoothing as GetDrawX, applied to y.
		/// </summary>
		public int GetDrawY()
		{
			int num = 0;
			for (int i = 0; i < this.positionListNum_; i++)
			{
				num += this.positionList_[(this.positionIndex_ + this.positionList_.Length - i - 1) % this.positionList_.Length][1];
			}
			if (this.positionListNum_ > 0)
			{
				num /= this.positionListNum_;
			}
			int num2 = num - this.pos_.y / 4096;
			if (num2 < -20 || 20 < num2)
			{
				num = this.pos_.y / 4096;
			}
			return num;
		}

		/// <summary>
		/// Copies position, motion and route state from h. It leaves head, body, program, step,
		/// balloon and rootHistory_ state as they were.
		/// </summary>
		public void Copy(Human h)
		{
			this.animState_ = h.animState_;
			this.nextAnimState = h.nextAnimState;
			this.animCount.Copy(h.animCount);
			this.name_ = JString.New(h.name_);
			this.pos_.Copy(h.pos_);
			this.Apos_.Copy(h.Apos_);
			this.speed_.Copy(h.speed_);
			this.defType_ = h.defType_;
			this.assistantID_ = h.assistantID_;
			this.drawTmpPos_.Copy(h.drawTmpPos_);
			this.walkGoalPos_.Copy(h.walkGoalPos_);
			this.rootGoalPos_.Copy(h.rootGoalPos_);
			this.rootNextPos_.Copy(h.rootNextPos_);
			this.moveOldArray_ = h.moveOldArray_;
			this.viewArea_ = h.viewArea_;
		}

		/// <summary>
		/// Turns this instance into an assistant from its data record. MoveStateInit runs before
		/// watchItemTime_ is rebuilt, and it does not read that array.
		/// </summary>
		public void AssistantInit(AssistantData ad)
		{
			this.assistantID_ = ad.ID;
			this.name_ = ad.name;
			this.defType_ = 1;
			this.headID_ = ad.headID;
			this.bodyID_ = ad.bodyID;
			this.gender_ = ad.gender;
			this.MoveStateInit();
			this.watchItemTime_ = new int[8][];
			for (int i = 0; i < this.watchItemTime_.Length; i++)
			{
				if (i == 2)
				{
					this.watchItemTime_[i] = new int[RoomObject.itemDrawInfo.Length];
				}
				else if (i == 4)
				{
					this.watchItemTime_[i] = new int[RoomObject.roomDrawInfo.Length];
				}
				else
				{
					this.watchItemTime_[i] = new int[RoomObject.objList[i].Length];
				}
			}
		}

		/// <summary>
		/// Runs once per frame. The balloon delay counts down first; the life count then falls by
		/// one per frame until it goes below 0 and clears the balloon. SetBalloon(t, 20, 5)
		/// therefore stays hidden for 5 frames, then shows until the life runs out.
		/// </summary>
		public void FrmProcess()
		{
			if (this.balloonType_ != int.MinValue)
			{
				this.balloonWait_--;
				if (this.balloonWait_ < 0)
				{
					this.balloonWait_ = 0;
					this.balloonLife_--;
					// After clearing, balloonLife_ stays at int.MinValue. ScrSomeMove relies on
					// this when it tests balloonLife_ <= -20 to mean no balloon is showing.
					if (this.balloonLife_ < 0)
					{
						this.balloonType_ = int.MinValue;
						this.balloonLife_ = int.MinValue;
					}
				}
			}
			this.RecordPosition();
		}

		/// <summary>
		/// Called on each clock tick. It handles the cases where the player cannot act, picks
		/// proExeNum_, and runs that program's step. Exceptions from the programs are logged, not
		/// raised.
		/// </summary>
		public void ForwardClockProcess()
		{
			bool isSleepTime = this.ap_.player.CheckSleepTime();
			// While player actionState[3] or actionState[2] is 0, assistants are reset out of
			// sight on every tick and do nothing else.
			if (this.defType_ == 1 && (this.ap_.player.actionState[3] == 0 || this.ap_.player.actionState[2] == 0))
			{
				this.MoveStateInit();
				this.moveWait_ = (this.arrayID_ + 1) * 5;
				this.actionState = 4;
				return;
			}
			if (this.defType_ == 0)
			{
				// actionState[3] == 1 means the player is active. Otherwise the else branch below
				// runs the recovery stay, one call per tick.
				if (this.ap_.player.actionState[3] == 1)
				{
					// Below 20 points the player must recover before anything else runs this tick,
					// because the branch always returns.
					if (this.ap_.player.physicalPoint_ < 20)
					{
						Vector vector = this.ap_.GetRoomAllObj();
						RoomObject recoveryItemObj = null;
						for (int i = 0; i < vector.Size(); i++)
						{
							RoomObject roomObj = (RoomObject)vector.ElementAt(i);
							// The recoveryItemObj check keeps the first object whose item has an
							// effect entry with code 7. Later objects are not examined.
							if ((roomObj.item_ != null) && (recoveryItemObj == null))
							{
								foreach (int[] effect in this.ap_.dataList_[roomObj.item_.effectNum_])
								{
									if (effect[0] == 7)
									{
										recoveryItemObj = roomObj;
										break;
									}
								}
							}
						}
						if (recoveryItemObj == null)
						{
							RoomObject[] firstRoomObjs = this.ap_.room_[0][0].obj_;
							RoomObject door = null;
							for (int j = 0; j < firstRoomObjs.Length; j++)
							{
								if (firstRoomObjs[j].defType == 5)
								{
									door = firstRoomObjs[j];
								}
							}
							// Every character is reset and staggered 5 calls apart by list index.
							for (int k = 0; k < this.ap_.human_.Size(); k++)
							{
								Human human = (Human)this.ap_.human_.ElementAt(k);
								human.MoveStateInit();
								human.moveWait_ = k * 5;
							}
							// Switches the player into the recovery branch that the else below
							// handles on later ticks.
							this.ap_.player.actionState[3] = 0;
							this.ap_.subEvent.AddElement(EventWindow.CreateDialogWindow(-1, "没有体力\n住院了", 0));
							if (this.ap_.CheckExeEvent(49))
							{
								this.ap_.ExeFixedEvent(49);
							}
						}
						else
						{
							// Counts open use-item windows so that the prompt and the window are
							// queued only once while one is still open.
							int useItemWindowCount = 0;
							for (int l = 0; l < this.ap_.subEvent.Size(); l++)
							{
								EventWindow eventWindow = (EventWindow)this.ap_.subEvent.ElementAt(l);
								if (eventWindow.GetWindowType() == EventWindow.TYPE_USE_ITEM)
								{
									useItemWindowCount++;
								}
							}
							if (useItemWindowCount == 0)
							{
								string[] talk = new string[]
								{
									"体力快没有了，\n要使用回复道具吗？"
								};
								this.ap_.subEvent.AddElement(EventWindow.CreateTalkWindow(-1, this.ap_.player.headID_, this.ap_.player.bodyID_, this.ap_.player.GetFullName(), talk, string.Empty));
								this.ap_.subEvent.AddElement(EventWindow.CreateUseItem(-1, recoveryItemObj, 1));
							}
						}
						return;
					}
				}
				else
				{
					// Keeps the player hidden, since Draw returns while moveWait_ is non-zero.
					this.moveWait_ = 10;
					if (this.ap_.player.GetForwardHour() != 0)
					{
						// 6 points per game hour, raised to 12 if any room object of defType 4 has
						// a data name equal to the fixed name below.
						int recovery = 6;
						Vector vector = this.ap_.GetRoomAllObj();
						for (int m = 0; m < vector.Size(); m++)
						{
							RoomObject roomObj = (RoomObject)vector.ElementAt(m);
							if ((roomObj.defType == 4) && (this.ap_.objData_[roomObj.defType][roomObj.objType_].name.Equals("温泉")))
							{
								recovery = 12;
							}
						}
						this.ap_.player.physicalPoint_ += recovery;
						int[] totalParam = this.ap_.player.GetTotalParam();
						// The cap is totalParam[0] * 10. With totalParam[0] = 15 and 148 points,
						// adding 6 gives 154, which exceeds 150, so the points are set to 150 and
						// actionState[3] returns to 1.
						if (totalParam[0] * 10 < this.ap_.player.physicalPoint_)
						{
							this.moveWait_ = 0;
							this.ap_.player.actionState[3] = 1;
							this.ap_.player.physicalPoint_ = totalParam[0] * 10;
							this.ap_.subEvent.AddElement(EventWindow.CreateDialogWindow(-1, "体力完全回复\n出院了", 0));
						}
					}
					return;
				}
				// With actionState[2] at 0 the player gets program 3, which the switch below never
				// runs.
				if (this.ap_.player.actionState[2] == 0)
				{
					this.moveWait_ = 5;
					this.proExeNum_ = 3;
					return;
				}
			}
			// previous holds the previous program, so StateInit runs only on a change and in-progress
			// steps are not reset every tick.
			int previous = this.proExeNum_;
			// Precedence: sleep time wins and clears both forcing flags, then sleepDown_, then the
			// creation state. A set restDown_ overrides creation. If actionState[1] is neither 0
			// nor 1 and stateList[9] is not 3, the previous program stays.
			if (isSleepTime)
			{
				this.proExeNum_ = 0;
				this.sleepDown_ = false;
				this.restDown_ = false;
			}
			else if (this.sleepDown_)
			{
				this.proExeNum_ = 0;
			}
			else
			{
				if (this.ap_.player.stateList[9] == 3 || this.ap_.player.actionState[1] == 1)
				{
					this.proExeNum_ = 1;
				}
				else if (this.ap_.player.actionState[1] == 0)
				{
					this.proExeNum_ = 2;
				}
				if (this.restDown_)
				{
					this.proExeNum_ = 1;
				}
			}
			if (this.proExeNum_ != previous)
			{
				this.StateInit();
			}
			// previous now holds the step, so actionState takes nextActionState only on a tick
			// where the program moved to another step.
			previous = this.commonStep_;
			try
			{
				switch (this.proExeNum_)
				{
				case 0:
					this.ProSleepMode();
					break;
				case 1:
					this.ProRestMode();
					break;
				case 2:
					this.ProCreate();
					break;
				}
			}
			catch (System.Exception t)
			{
				Log.Info(t);
			}
			if (this.commonStep_ != previous)
			{
				this.actionState = this.nextActionState;
				this.nextActionState = 0;
			}
		}

		/// <summary>
		/// Releases the watched object by setting its watchLockFlag_ back to 1; ScrGoSome only
		/// picks objects with flag 1 and sets 0 on the one it claims. It then clears the step,
		/// balloon and head timer and marks every walk point usable again.
		/// </summary>
		public void StateInit()
		{
			RoomObject roomObj = this.ap_.GetRoomObj(this.watchObjRoomPos_.x, this.watchObjRoomPos_.y, this.watchObjIndex_);
			if (roomObj != null)
			{
				roomObj.watchLockFlag_ = 1;
			}
			this.commonStep_ = 0;
			this.balloonType_ = int.MinValue;
			this.balloonLife_ = int.MinValue;
			this.balloonWait_ = 0;
			this.assiGoingWorkFlag_ = 1;
			this.materDrawFlag_ = false;
			this.headAngleCount_ = 0;
			this.restModeBalloon_ = int.MinValue;
			this.actionState = 0;
			if (this.rootHistory_ != null)
			{
				for (int i = 0; i < this.rootHistory_.Length; i++)
				{
					this.rootHistory_[i] = 1;
				}
			}
		}

		/// <summary>
		/// Draws one frame of a state using the shared counter_. The counter is reset when it
		/// points past the last frame of this state, which happens when callers switch states, and
		/// then advanced in a loop.
		/// </summary>
		public static void DrawHuman(Graphics g, int state, int head, int body, int x, int y)
		{
			if (Human.animList[state].Length - 1 < Human.counter_.GetPassCount())
			{
				Human.counter_.Reset();
			}
			Human.counter_.CountTypePassCountLoop(false, Human.animList[state].Length - 1);
			Human.DrawHuman(g, state, Human.counter_.GetPassCount(), head, body, x, y);
		}

		/// <summary>
		/// Draws frame count of state at (x, y). Head parts use head and headImg_; body parts use
		/// body and bodyImg_. Each head's y goes through GetExHumanHead so that the EX heads 37 to
		/// 39 sit at their own heights.
		/// </summary>
		public static void DrawHuman(Graphics g, int state, int count, int head, int body, int x, int y)
		{
			AppData instance = AppData.GetInstance();
			ImageManager imageManager = null;
			for (int i = 0; i < Human.animList[state][count].Length; i++)
			{
				MySprite[] sprites = Human.animList[state][count];
				if (1 < sprites.Length)
				{
					for (int j = 0; j < sprites.Length; j++)
					{
						int imageId = 0;
						int drawY = y;
						if (sprites[j].imageID == 0)
						{
							imageId = head;
							imageManager = instance.headImg_;
							drawY = Human.GetExHumanHead(imageId, state, count, drawY);
						}
						if (sprites[j].imageID == 1)
						{
							imageId = body;
							imageManager = instance.bodyImg_;
						}
						GraphicsEx.DrawImageEx(g, imageManager.GetImg(imageId), sprites[j], x, drawY);
					}
				}
			}
		}

		/// <summary>
		/// Draws without the pursuit options; both extra arguments are ignored by the overload.
		/// </summary>
		public void Draw(Graphics g)
		{
			this.Draw(g, false, 0);
		}

		/// <summary>
		/// Draws the character, its balloon and debug route lines. Nothing is drawn while moveWait_
		/// is non-zero.
		/// </summary>
		public void Draw(Graphics g, bool pursuit, int pursuitTime)
		{
			if (this.moveWait_ != 0)
			{
				return;
			}
			// Guards against a frame index left over from a state with more frames, such as moving
			// from state 9 (eight frames) to state 8 (three frames).
			if (Human.animList[this.animState_].Length - 1 < this.animCount.GetPassCount())
			{
				this.animCount.Reset();
			}
			// Walk states advance their frame only every third count.
			if (this.animState_ == 1 || this.animState_ == 3 || this.animState_ == 5 || this.animState_ == 7)
			{
				this.animCount.SetInterval(3);
			}
			int num = this.pos_.x / 4096;
			int num2 = this.pos_.y / 4096;
			num = this.GetDrawX();
			num2 = this.GetDrawY();
			// Walk states use the smoothed position; other states use drawPos_, fixed at the
			// target object when the walk ended.
			bool visible = this.moveWait_ == 0;
			if (!this.GetwalkCheck(this.animState_))
			{
				num = this.drawPos_.x;
				num2 = this.drawPos_.y;
			}
			// Hidden while out of sight or while the player's actionState[3] or actionState[2] is
			// 0. The balloon is hidden too.
			if (this.actionState == 4 || this.ap_.player.actionState[3] == 0 || this.ap_.player.actionState[2] == 0)
			{
				visible = false;
			}
			if (visible)
			{
				// The overlay needs both boost counters above 0, the player character, creation
				// mode (actionState[1] 0) and the drawing pose 9. Its offset works out to x + 15
				// and y - 36 from the drawn position.
				if (0 < this.ap_.player.createSpeedBoost_[1] && 0 < this.ap_.player.createSpeedBoost_[0] && this.defType_ == 0 && this.ap_.player.actionState[1] == 0 && this.animState_ == 9)
				{
					int boostSrcX = 0;
					if (this.flameCount_.BlinkCount())
					{
						boostSrcX = 26;
					}
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(32), num + 20 - 2 - 2 - 1, num2 - 40 + 5 - 4 + 3, boostSrcX, 0, 26, 46);
				}
				ImageManager imageManager = null;
				// Multi-sprite frames draw each part from the head or body image. The only
				// single-sprite frame, the sleep state, draws just the head, shifted 1 left and 6
				// up for each defType 1 object of objType 2 in the rooms.
				for (int i = 0; i < Human.animList[this.animState_][this.animCount.GetPassCount()].Length; i++)
				{
					MySprite[] array = Human.animList[this.animState_][this.animCount.GetPassCount()];
					if (1 < array.Length)
					{
						for (int j = 0; j < array.Length; j++)
						{
							int num4 = num;
							int num5 = num2;
							int num6 = this.bodyID_;
							if (array[j].imageID == 0)
							{
								num6 = this.headID_;
								imageManager = this.ap_.headImg_;
								num5 = Human.GetExHumanHead(num6, this.animState_, this.animCount.GetPassCount(), num5);
							}
							if (array[j].imageID == 1)
							{
								num6 = this.bodyID_;
								imageManager = this.ap_.bodyImg_;
							}
							GraphicsEx.DrawImageEx(g, imageManager.GetImg(num6), array[j], num4, num5);
						}
					}
					else
					{
						int x = num;
						int y = num2;
						Vector vector = this.ap_.GetRoomAllObj();
						for (int k = 0; k < vector.Size(); k++)
						{
							RoomObject roomObject = (RoomObject)vector.ElementAt(k);
							if (roomObject.defType == 1 && roomObject.objType_ == 2)
							{
								x += -1;
								y += -6;
							}
						}
						GraphicsEx.DrawImageEx(g, this.ap_.headImg_.GetImg(this.headID_), array[i], x, y);
					}
				}
			}
			// The balloon uses the current smoothed position even when the body is drawn at
			// drawPos_.
			if (visible && this.balloonType_ != int.MinValue && this.balloonWait_ <= 0)
			{
				num = this.GetDrawX();
				num2 = this.GetDrawY();
				// Grid balloons lie in columns of 15: type 100 + k is taken from column k / 15 and
				// row k % 15. For 117, k is 17, so the source is x 90 and y 46, in 90 by 23 cells.
				if (this.balloonType_ >= 100)
				{
					int num7 = num - 10 - 20;
					int num8 = num2 - 20 - 10 + 3;
					int num9 = 90 * ((this.balloonType_ - 100) / 15);
					int num10 = 23 * ((this.balloonType_ - 100) % 15);
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(175), num7, num8, num9, num10, 90, 23);
				}
				else
				{
					// A frame plus a small tail are drawn, then the icon from balloonList is
					// centred in the 72 by 18 frame with GetAnchorPos.
					int num11 = num - 10 - 20 + 10;
					int num12 = num2 - 20 - 20 + 5;
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(7), num11, num12, 2, 130, 72, 18);
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(7), num11 + 32, num12 + 16, 74, 130, 5, 5);
					MySprite mySprite = ObjectBase.balloonList[this.balloonType_];
					int[] anchorPos = GraphicsEx.GetAnchorPos(mySprite.w, mySprite.h, num11, num12, 72, 18, 2);
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(8), mySprite, anchorPos[0], anchorPos[1]);
				}
			}
			if (AppData.DEBUG_INFO)
			{
				// Debug only: a line from the feet to the goal, a second line of viewArea_ length
				// toward it, and a box at the goal.
				if (AppData.GetDebugFlag(1) && this.walkGoalPos_ != null)
				{
					int num13 = this.pos_.x / 4096 + 12;
					int num14 = this.pos_.y / 4096 + 27;
					g.SetColor(0, 0, 255);
					GraphicsEx.DrawLineEx(g, num13, num14, this.walkGoalPos_.x, this.walkGoalPos_.y);
					int num15 = this.walkGoalPos_.x - num13;
					int num16 = this.walkGoalPos_.y - num14;
					int num17 = CanvasEx.Sqrt(this.gc_, num15 * num15 + num16 * num16);
					if (num17 != 0)
					{
						num15 = num15 * this.viewArea_ / num17 + num13;
						num16 = num16 * this.viewArea_ / num17 + num14;
						g.SetColor(0, 0, 255);
						GraphicsEx.DrawLineEx(g, num13, num14, num15, num16);
						g.SetColor(0, 0, 255);
						GraphicsEx.DrawRectEx(g, this.walkGoalPos_.x - 1, this.walkGoalPos_.y - 1, 3, 3);
					}
				}
				if (AppData.GetDebugFlag(1) && this.rootNextPos_ != null)
				{
					Vector2D footPos = this.GetFootPos();
					g.SetColor(0, 0, 255);
					GraphicsEx.DrawLineEx(g, footPos.x, footPos.y, this.rootNextPos_.x, this.rootNextPos_.y);
					g.SetColor(0, 255, 0);
					GraphicsEx.DrawRectEx(g, this.rootNextPos_.x - 1, this.rootNextPos_.y - 1, 3, 3);
				}
			}
		}

		/// <summary>
		/// True when (hx, hy) falls in a 24 by 49 box at GetPos, about one body height plus one
		/// head height.
		/// </summary>
		public bool HitCheck(int hx, int hy)
		{
			Vector2D pos = this.GetPos();
			return AppData.ColRect(hx, hy, pos.x / 4096, pos.y / 4096, 24, 49);
		}

		/// <summary>
		/// Picks the pose to take on arrival at obj from its defType and angle_, and remembers
		/// obj's position for drawPos_. A null obj, or an angle with no case, leaves nextAnimState
		/// unchanged.
		/// </summary>
		public void SetNextAnime(RoomObject obj, bool desk)
		{
			if (obj == null)
			{
				if (AppData.DEBUG_INFO)
				{
					Log.Info("none anime", null);
				}
			}
			else
			{
				this.drawTmpPos_.x = obj.pos_.x;
				this.drawTmpPos_.y = obj.pos_.y;
				if (obj.defType == 3)
				{
					bool drawPose = false;
					// The drawing pose is used when the seat is claimed (watchLockFlag_ 0), or
					// while creating for the player or for an assistant in mode 4. Angle 3 then
					// gives 9 instead of 8, and angle 2 gives 11 instead of 10.
					if (obj.watchLockFlag_ == 0 || (this.ap_.player.actionState[1] == 0 && this.defType_ == 1 && this.assiMode_ == 4) || (this.ap_.player.actionState[1] == 0 && this.defType_ == 0))
					{
						drawPose = true;
					}
					if (obj.angle_ == 3)
					{
						this.nextAnimState = 8;
						if (drawPose)
						{
							this.nextAnimState = 9;
						}
					}
					if (obj.angle_ == 2)
					{
						this.nextAnimState = 10;
						if (drawPose)
						{
							this.nextAnimState = 11;
						}
					}
				}
				if (obj.defType == 1)
				{
					this.nextAnimState = 12;
				}
				if (obj.defType == 2)
				{
					if (obj.angle_ == 0)
					{
						this.nextAnimState = 17;
					}
					if (obj.angle_ == 1)
					{
						this.nextAnimState = 18;
					}
				}
				if (obj.defType == 5)
				{
					this.nextAnimState = 0;
				}
				if (obj.defType == 4)
				{
					if (obj.angle_ == 0)
					{
						this.nextAnimState = 6;
					}
					if (obj.angle_ == 1)
					{
						this.nextAnimState = 4;
					}
				}
			}
		}

		/// <summary>
		/// True for states 0 to 7, the stand and walk pairs, whose position comes from pos_ rather
		/// than drawPos_.
		/// </summary>
		private bool GetwalkCheck(int state)
		{
			return state == 0 || state == 1 || state == 2 || state == 3 || state == 4 || state == 5 || state == 6 || state == 7;
		}

		/// <summary>
		/// Every 20 calls picks a head direction and applies it as the frame index. Rolls up to 80
		/// face forward. A higher roll faces forward again if the head is already turned, and
		/// otherwise turns to 1 on an even roll or 2 on an odd one. faceForward, or a return time
		/// of 0 to 2, forces 0.
		/// </summary>
		private void HeadAngleChange(bool faceForward)
		{
			this.headAngleCount_--;
			if (this.headAngleCount_ <= 0)
			{
				this.headAngleCount_ = 20;
				int randInt = CanvasEx.GetRandInt(this.gc_, 100);
				if (randInt <= 80)
				{
					this.headAngle = 0;
				}
				else if (this.headAngle != 0)
				{
					this.headAngle = 0;
				}
				else if (randInt % 2 == 0)
				{
					this.headAngle = 1;
				}
				else
				{
					this.headAngle = 2;
				}
				if (faceForward)
				{
					this.headAngle = 0;
				}
				int returnTime = this.ap_.player.GetReturnTime();
				if (0 <= returnTime && returnTime <= 2)
				{
					this.headAngle = 0;
				}
			}
			this.animCount.SetPassCount(this.headAngle);
		}

		/// <summary>
		/// Returns the head position in fixed point. For walk states it is the smoothed position
		/// raised 14 pixels. Otherwise it is drawPos_ plus the head sprite offset of the current
		/// frame. The result is the shared retPos_, and on an exception it is returned as far as it
		/// was filled.
		/// </summary>
		public Vector2D GetPos()
		{
			try
			{
				if (this.GetwalkCheck(this.animState_))
				{
					Human.retPos_.x = this.GetDrawX();
					Human.retPos_.y = this.GetDrawY();
					Human.retPos_.y -= 14;
					Human.retPos_.x *= 4096;
					Human.retPos_.y *= 4096;
				}
				else
				{
					Human.retPos_.Copy(this.drawPos_);
					if (Human.animList[this.animState_].Length - 1 < this.animCount.GetPassCount())
					{
						this.animCount.Reset();
					}
					this.getPosErrLine_ = 1;
					for (int i = 0; i < Human.animList[this.animState_][this.animCount.GetPassCount()].Length; i++)
					{
						MySprite mySprite = Human.animList[this.animState_][this.animCount.GetPassCount()][i];
						if (mySprite.imageID == 0)
						{
							Human.retPos_.x += mySprite.x;
							Human.retPos_.y += mySprite.y;
						}
					}
					this.getPosErrLine_ = 2;
					Human.retPos_.Mul(4096);
				}
			}
			catch (System.Exception t)
			{
				if (AppData.DEBUG_INFO)
				{
					Log.Info("get pos err line=" + this.getPosErrLine_, null);
				}
				if (AppData.DEBUG_INFO)
				{
					Log.Info("state=" + this.animState_, null);
				}
				if (AppData.DEBUG_INFO)
				{
					Log.Info("count=" + this.animCount.GetPassCount(), null);
				}
				if (AppData.DEBUG_INFO)
				{
					Log.Info(t);
				}
			}
			return Human.retPos_;
		}

		/// <summary>
		/// The creation program. Step 0 starts the walk to the desk. Step 1 runs every tick after
		/// that, updating pose and paper and, once per game hour, the comic's progress. Nothing
		/// runs while ap_.workWindow_ is open.
		/// </summary>
		private void ProCreate()
		{
			if (this.ap_.workWindow_ != null)
			{
				return;
			}
			if (this.commonStep_ == 0)
			{
				if (this.ap_.player.CheckMorning())
				{
					this.assiGoingWorkFlag_ = 0;
					if (CanvasEx.GetRandInt(this.gc_, 100) <= 30)
					{
						// A one-element array of zeros, so the picked balloon is always type 0.
						int[] balloonTypes = new int[1];
						this.SetBalloon(balloonTypes[CanvasEx.GetRandInt(this.gc_, balloonTypes.Length)]);
					}
				}
				this.ScrGoDesk(this.ap_.player.CheckMorning());
				this.commonStep_ = 1;
				return;
			}
			if (this.commonStep_ == 1)
			{
				this.assiGoingWorkFlag_ = 1;
				int[] totalParam = this.ap_.player.GetTotalParam();
				Comic comic;
				// Serial work (createType_ 2) uses the comic at serialIndex_; any other creation
				// uses the last comic in the list.
				if (this.ap_.player.createType_ == 2)
				{
					comic = this.ap_.GetComic(this.ap_.player.serialIndex_);
				}
				else
				{
					comic = (Comic)this.ap_.comicList_.LastElement();
				}
				// A finished period drops the drawing pose to sitting, and createEndFlag_ 1
				// restores it. The second check runs last, so it wins when both hold.
				if (comic.createEndPeriod_ <= comic.createNowPeriod_)
				{
					if (this.animState_ == 9)
					{
						this.animState_ = 8;
					}
					if (this.animState_ == 11)
					{
						this.animState_ = 10;
					}
				}
				if (comic.createEndFlag_ == 1)
				{
					if (this.animState_ == 8)
					{
						this.animState_ = 9;
					}
					if (this.animState_ == 10)
					{
						this.animState_ = 11;
					}
				}
				// Assistants help only when standing still and when AssistantCreatePro reports
				// mode 4.
				if (this.defType_ == 1 && this.moveScrNum_ == 0)
				{
					if (this.AssistantCreatePro())
					{
						bool advancePaper = false;
						if (this.animState_ == 9 || this.animState_ == 11)
						{
							this.animCount.CountTypePassCountLoop(false, Human.animList[this.animState_].Length - 1);
						}
						else
						{
							this.HeadAngleChange(false);
						}
						// The desk paper advances one of five sheets each time the counter flags
						// on a multiple of 3.
						if (this.animCount.GetFlag() && this.animCount.GetPassCount() % 3 == 0)
						{
							advancePaper = true;
						}
						Vector vector = this.ap_.GetRoomAllObj();
						for (int i = 0; i < vector.Size(); i++)
						{
							RoomObject roomObject = (RoomObject)vector.ElementAt(i);
							if (roomObject.defType == 0 && roomObject.deskRegistNum_ == this.assistantID_)
							{
								if (roomObject.writingPaperCount_ == int.MinValue)
								{
									roomObject.writingPaperCount_ = 0;
								}
								if (advancePaper)
								{
									roomObject.writingPaperCount_ = (roomObject.writingPaperCount_ + 1) % 5;
								}
							}
						}
						// Each game hour counts assiCreateWait_ down. Below 0 it resets to (150 -
						// param_[0]) / 15, so param_[0] = 60 gives 6 hours, and a popup appears.
						if (this.ap_.player.GetForwardHour() != 0)
						{
							int[] param_ = this.ap_.assiData_[this.assistantID_].param_;
							this.assiCreateWait_--;
							if (this.assiCreateWait_ < 0)
							{
								this.assiCreateWait_ = (150 - param_[0]) / 15;
								RoomObject myDesk = this.GetMyDesk();
								int x = 0;
								int y = 0;
								// Popup offsets from the desk: x + 21 and y - 21 for angle 2,
								// otherwise x + 26 and y - 17.
								if (myDesk.angle_ == 2)
								{
									x = myDesk.pos_.x + 15 + 3 + 4 + 2 - 3;
									y = myDesk.pos_.y - 8 - 8 - 8 + 2 + 4 - 3;
								}
								else
								{
									x = myDesk.pos_.x + 15 + 3 + 2 + 3 + 3;
									y = myDesk.pos_.y - 8 - 1 - 8;
								}
								// Gain is a random value between half of param_[1] (at least 1)
								// and param_[1], times 100, halved, with a floor of 100. param_[1]
								// = 10 and a roll of 8 give 400.
								int num = param_[1] / 2;
								if (num <= 0)
								{
									num = 1;
								}
								int num2 = CanvasEx.GetRand(this.gc_, num, param_[1]) * 100;
								num2 /= 2;
								if (num2 <= 100)
								{
									num2 = 100;
								}
								this.comicAddParamObj_ = ObjectBase.CreateParamUpObj(3, num2, x, y, 0);
							}
						}
					}
					else
					{
						this.HeadAngleChange(false);
					}
				}
				if (this.defType_ == 0 && this.moveScrNum_ == 0)
				{
					// The player's own desk is the defType 0 object registered with int.MaxValue.
					// Here the paper advances only in a drawing pose, unlike the assistant branch.
					bool advancePaper = false;
					if (this.animState_ == 9 || this.animState_ == 11)
					{
						this.animCount.CountTypePassCountLoop(false, Human.animList[this.animState_].Length - 1);
					}
					else
					{
						this.HeadAngleChange(false);
					}
					if ((this.animState_ == 9 || this.animState_ == 11) && this.animCount.GetFlag() && this.animCount.GetPassCount() % 3 == 0)
					{
						advancePaper = true;
					}
					Vector vector2 = this.ap_.GetRoomAllObj();
					for (int j = 0; j < vector2.Size(); j++)
					{
						RoomObject roomObject2 = (RoomObject)vector2.ElementAt(j);
						if (roomObject2.defType == 0 && roomObject2.deskRegistNum_ == int.MaxValue)
						{
							if (roomObject2.writingPaperCount_ == int.MinValue)
							{
								roomObject2.writingPaperCount_ = 0;
							}
							if (advancePaper)
							{
								roomObject2.writingPaperCount_ = (roomObject2.writingPaperCount_ + 1) % 5;
							}
						}
					}
					if (this.ap_.player.GetForwardHour() != 0)
					{
						// Each game hour costs 5 physical points and one boost hour.
						this.ap_.player.physicalPoint_ -= 5;
						int createSpeed = this.ap_.player.GetCreateSpeed();
						if (0 < this.ap_.player.createSpeedBoost_[1])
						{
							this.ap_.player.createSpeedBoost_[1]--;
						}
						// Progress per hour is capped at an eighth of the total, so a comic always
						// takes at least 8 hours. With an end of 240 and a speed of 40 the step
						// becomes 30.
						int minHours = 8;
						if (comic.createEndPeriod_ / minHours < createSpeed)
						{
							createSpeed = comic.createEndPeriod_ / minHours;
						}
						comic.createNowPeriod_ += createSpeed;
						int nowPeriod = comic.createNowPeriod_;
						int endPeriod = comic.createEndPeriod_;
						// Percent done, for example 90 of 240 gives 37. createEndPeriod_ must not
						// be 0 here.
						int progress = nowPeriod * 100 / endPeriod;
						// The first hour at or above 10 percent runs event 75, queues the
						// parameter info window and runs event 76.
						if (10 <= progress && this.ap_.CheckExeEvent(75))
						{
							this.ap_.ExeFixedEvent(75);
							this.ap_.subEvent.AddElement(EventWindow.CreateComicParamInfo(-1));
							this.ap_.ExeFixedEvent(76);
						}
						int[] milestones = new int[]
						{
							30,
							50,
							70,
							90
						};
						// Each milestone runs its planned script once. The flag drops from 1 to 0
						// here and is set back to 1 when the comic completes.
						for (int k = 0; k < milestones.Length; k++)
						{
							if (milestones[k] <= progress && comic.planExeHistory_[k] == 1)
							{
								comic.planExeHistory_[k] = 0;
								this.ap_.planData_[comic.planHistory_[k]].ExeScript(comic);
							}
						}
						bool planWindowEnabled = true;
						if (AppData.DEBUG_INFO)
						{
							planWindowEnabled = (AppData.debugFlag[32] == 1);
						}
						// For serial work the plan window opens once, in the first hour at or
						// above 10 percent. That hour ends at the return, so no parameter gain is
						// added and no stage advances.
						if (this.ap_.player.createType_ == 2 && 10 <= progress && comic.planStep_ == 0 && planWindowEnabled)
						{
							comic.planStep_++;
							if (comic.serialNum_ == 2)
							{
								// The theme and stage volumes pick the event, for the comic whose
								// serialNum_ is 2 only: 70 + 55 = 125 runs 6, 90 to 119 runs 5, 50
								// to 89 runs 4, and less runs 3.
								int num7 = this.ap_.comTheme_[comic.setting_[1]].volume + this.ap_.comStage_[comic.setting_[2]].volume;
								if (num7 >= 120)
								{
									this.ap_.ExeFixedEvent(6);
								}
								else if (num7 >= 90)
								{
									this.ap_.ExeFixedEvent(5);
								}
								else if (num7 >= 50)
								{
									this.ap_.ExeFixedEvent(4);
								}
								else
								{
									this.ap_.ExeFixedEvent(3);
								}
							}
							else
							{
								this.ap_.ExeFixedEvent(14);
							}
							this.ap_.subEvent.AddElement(EventWindow.CreatePlanWindow(-1, comic));
							return;
						}
						int combi = ComicData.combiList[comic.setting_[1]][comic.setting_[2]];
						int[] paramGain = comic.ColComicParam(combi);
						// A null result from ColComicParam adds nothing this hour.
						if (paramGain != null)
						{
							for (int l = 0; l < paramGain.Length; l++)
							{
								this.comicAddParamTmp_[l] += paramGain[l];
							}
						}
						// createStep is a snapshot, so at most one stage advances per hour. If
						// progress jumps from 20 to 60 percent, the 25 percent stage fires now and
						// the 50 percent stage an hour later.
						int createStep = this.ap_.player.createStep_;
						// progress is never negative, so this step always fires while createStep_
						// is 0. It clears stateList[14] and the desk flags in room 3.
						if (0 <= progress && createStep == 0)
						{
							this.ap_.player.stateList[14] = 0;
							Room room = this.ap_.GetRoom(3);
							for (int m = 0; m < room.obj_.Length; m++)
							{
								RoomObject roomObject3 = room.obj_[m];
								if (roomObject3.defType == 0)
								{
									roomObject3.writingOnDeskFlag_ = 0;
								}
							}
							this.ap_.player.createStep_ = 1;
						}
						if (25 <= progress && createStep == 1)
						{
							this.ap_.player.createStep_ = 2;
							// A theme first used at level 0 queues its introduction window; the 50
							// percent step does the same for the stage.
							if (this.ap_.comTheme_[comic.setting_[1]].Lv == 0 && this.ap_.comTheme_[comic.setting_[1]].createNum == 0)
							{
								this.ap_.subEvent.AddElement(EventWindow.CreateFirstStageTheme(-1, 2, comic.setting_[1]));
							}
						}
						if (50 <= progress && createStep == 2)
						{
							this.ap_.player.createStep_ = 3;
							if (this.ap_.comStage_[comic.setting_[2]].Lv == 0 && this.ap_.comStage_[comic.setting_[2]].createNum == 0)
							{
								this.ap_.subEvent.AddElement(EventWindow.CreateFirstStageTheme(-1, 1, comic.setting_[2]));
							}
						}
						if (75 <= progress && createStep == 3)
						{
							this.ap_.player.createStep_ = 4;
							// Only non-serial work runs the compatibility event, chosen by the
							// combination value 2, 1, -1 or -2.
							if (this.ap_.player.createType_ != 2)
							{
								int num10 = ComicData.combiList[comic.setting_[1]][comic.setting_[2]];
								int num11 = 0;
								if (num10 == 2)
								{
									this.ap_.ExeFixedEvent(10);
									num11 = 40;
								}
								if (num10 == 1)
								{
									this.ap_.ExeFixedEvent(11);
									num11 = 20;
								}
								if (num10 == -1)
								{
									this.ap_.ExeFixedEvent(12);
									num11 = -20;
								}
								if (num10 == -2)
								{
									this.ap_.ExeFixedEvent(13);
									num11 = -40;
								}
							}
						}
						// Only the first non-zero slot becomes a popup per hour. Slots 0 to 3 map
						// to popup types 3 to 6. The popup carries 80 percent of the slot, or 100
						// when that is under 100: 450 gives 360, while 90 gives 72 and therefore
						// 100.
						if (this.comicAddParamObj_ == null)
						{
							for (int n = 0; n < this.comicAddParamTmp_.Length; n++)
							{
								if (this.comicAddParamTmp_[n] != 0)
								{
									int type = 0;
									if (n == 0)
									{
										type = 3;
									}
									if (n == 1)
									{
										type = 4;
									}
									if (n == 2)
									{
										type = 5;
									}
									if (n == 3)
									{
										type = 6;
									}
									RoomObject myDesk2 = this.GetMyDesk();
									int x2 = 0;
									int y2 = 0;
									if (myDesk2.angle_ == 2)
									{
										x2 = myDesk2.pos_.x - 16 + 15;
										y2 = myDesk2.pos_.y - 50 + 10;
									}
									else
									{
										x2 = myDesk2.pos_.x - 16 + 15;
										y2 = myDesk2.pos_.y - 50 + 10;
									}
									int gain = this.comicAddParamTmp_[n] * 8 / 10;
									if (gain / 100 <= 0)
									{
										gain = 100;
									}
									this.comicAddParamObj_ = ObjectBase.CreateParamUpObj(type, gain, x2, y2, 11);
									this.comicAddParamTmp_[n] = 0;
									// A returned -1 means no comment, and no balloon is set.
									int commentBalloon = this.lotPointComment(type, gain);
									if (commentBalloon != -1)
									{
										this.SetBalloon(commentBalloon, 12, 0);
									}
									break;
								}
							}
						}
						// Clamps overshoot, so progress stays at 100 percent after the last hour.
						if (comic.createEndPeriod_ <= comic.createNowPeriod_)
						{
							comic.createNowPeriod_ = comic.createEndPeriod_;
						}
						bool queueEmpty = true;
						for (int num14 = 0; num14 < this.comicAddParamTmp_.Length; num14++)
						{
							if (this.comicAddParamTmp_[num14] != 0)
							{
								queueEmpty = false;
							}
						}
						// Completion also needs the comic's coledRate_ at 100 or above and every
						// popup shown, so it can be a few hours after progress reaches 100
						// percent.
						if (this.comicAddParamObj_ == null && queueEmpty && 100 <= progress && 100 <= comic.coledRate_)
						{
							this.ap_.player.createSpeedBoost_[0] = 0;
							this.ap_.player.createSpeedBoost_[1] = 0;
							comic.createEndFlag_ = 0;
							for (int num15 = 0; num15 < comic.planExeHistory_.Length; num15++)
							{
								comic.planExeHistory_[num15] = 1;
							}
							this.ap_.player.createStep_ = 0;
							comic.ParamMoveReset();
							// Popularity is recomputed, then raised or lowered by the combination
							// bonus. With 500 and a combination of 2 the bonus is 500 * 40 / 100 =
							// 200, giving 700.
							comic.param_[4] = this.ap_.GetColPopular(comic);
							int themeStageCombi = ComicData.combiList[comic.setting_[1]][comic.setting_[2]];
							int bonusRate = 0;
							if (themeStageCombi == 2)
							{
								bonusRate = 40;
							}
							if (themeStageCombi == 1)
							{
								bonusRate = 20;
							}
							if (themeStageCombi == -1)
							{
								bonusRate = -20;
							}
							if (themeStageCombi == -2)
							{
								bonusRate = -40;
							}
							int popularBonus = comic.param_[4] * bonusRate / 100;
							if (AppData.DEBUG_INFO)
							{
								Log.Info("完成时人气量=" + comic.param_[4], null);
							}
							if (AppData.DEBUG_INFO)
							{
								Log.Info("相性合算人气量=" + (comic.param_[4] + popularBonus), null);
							}
							comic.param_[4] += popularBonus;
							comic.planStep_ = 0;
							if (AppData.DEBUG_INFO)
							{
								Log.Info("step=" + comic.planStep_, null);
							}
							// Every desk loses its paper stack, and every assistant returns to
							// mode 0 so it stops helping.
							Vector vector3 = this.ap_.GetRoomAllObj();
							for (int num19 = 0; num19 < vector3.Size(); num19++)
							{
								RoomObject roomObject4 = (RoomObject)vector3.ElementAt(num19);
								if (roomObject4.defType == 0)
								{
									roomObject4.writingPaperCount_ = int.MinValue;
									roomObject4.writingOnDeskFlag_ = 1;
								}
							}
							for (int num20 = 0; num20 < this.ap_.human_.Size(); num20++)
							{
								Human human = (Human)this.ap_.human_.ElementAt(num20);
								if (human.GetDefType() == 1)
								{
									human.assiMode_ = 0;
								}
							}
							ComicData theme = this.ap_.comTheme_[comic.setting_[1]];
							ComicData stage = this.ap_.comStage_[comic.setting_[2]];
							int exp = 0;
							// Each of theme and stage adds 1 experience (volume under 50) or 2
							// when it levels up. On every fifth serial number it adds the same
							// amount even without a level up. A theme at volume 60 levelling up
							// and a stage at volume 30 on serial 10 give 2 + 1 = 3.
							bool everyFifthSerial = comic.serialNum_ > 0 && comic.serialNum_ % 5 == 0;
							bool themeLvUp = false;
							theme.createNum++;
							// Levels stop rising at the end of LvUpTable; the count keeps growing
							// there.
							if (theme.Lv < ComicData.LvUpTable.Length && ComicData.LvUpTable[theme.Lv] <= theme.createNum)
							{
								theme.Lv++;
								theme.createNum = 0;
								themeLvUp = true;
								if (theme.volume < 50)
								{
									exp++;
								}
								else
								{
									exp += 2;
								}
							}
							if (everyFifthSerial && !themeLvUp)
							{
								if (theme.volume < 50)
								{
									exp++;
								}
								else
								{
									exp += 2;
								}
							}
							bool stageLvUp = false;
							stage.createNum++;
							if (stage.Lv < ComicData.LvUpTable.Length && ComicData.LvUpTable[stage.Lv] <= stage.createNum)
							{
								stage.Lv++;
								stage.createNum = 0;
								stageLvUp = true;
								if (stage.volume < 50)
								{
									exp++;
								}
								else
								{
									exp += 2;
								}
							}
							if (everyFifthSerial && !stageLvUp)
							{
								if (stage.volume < 50)
								{
									exp++;
								}
								else
								{
									exp += 2;
								}
							}
							// The setting count rises by one for each of theme and stage whose
							// affinity with the setting on the current road is positive, so by 0
							// to 2.
							if (0 < theme.affinity[this.ap_.player.myRoad_][comic.setting_[0]])
							{
								this.ap_.comSetting_[this.ap_.player.myRoad_].settingCreateNum[comic.setting_[0]] += 1;
							}
							if (0 < stage.affinity[this.ap_.player.myRoad_][comic.setting_[0]])
							{
								this.ap_.comSetting_[this.ap_.player.myRoad_].settingCreateNum[comic.setting_[0]] += 1;
							}
							int settingCreateNum = this.ap_.comSetting_[this.ap_.player.myRoad_].settingCreateNum[comic.setting_[0]];
							int settingLv = this.ap_.comSetting_[this.ap_.player.myRoad_].settingLv[comic.setting_[0]];
							// A setting level up resets its count and queues a popup naming the
							// setting.
							if (settingLv < ComicData.settingLvUpTable.Length && ComicData.settingLvUpTable[settingLv] <= settingCreateNum)
							{
								this.ap_.comSetting_[this.ap_.player.myRoad_].settingLv[comic.setting_[0]]++;
								this.ap_.comSetting_[this.ap_.player.myRoad_].settingCreateNum[comic.setting_[0]] = 0;
								string settingName = this.ap_.comSetting_[this.ap_.player.myRoad_].settingName[comic.setting_[0]];
								this.ap_.popUpMessasge.AddElement(EventWindow.CreatePopUpMessage(-1, this.ap_.player.headID_, this.ap_.player.bodyID_, "设定｢" + settingName + "｣的等级\n提升了。", 0, 0));
							}
							this.ap_.player.settingFirstFlag_[comic.setting_[0]] = 1;
							for (int num24 = 0; num24 < this.ap_.publishData_[this.ap_.player.myRoad_].Length; num24++)
							{
								this.ap_.publishData_[this.ap_.player.myRoad_][num24].deadLinePlus_ = 0;
							}
							// Serial work hands off to the serial balloon; other work counts
							// toward createAllNum_ and opens the completion window. Both switch
							// the player to actionState[1] 1.
							if (this.ap_.player.createType_ == 2)
							{
								this.ap_.subEvent.AddElement(EventWindow.CreateSerialBalloon(-1, this.pos_));
								this.ap_.player.actionState[1] = 1;
								if (this.ap_.CheckExeEvent(87))
								{
									this.ap_.ExeFixedEvent(87);
								}
							}
							else
							{
								this.ap_.player.createAllNum_++;
								this.ap_.subEvent.AddElement(EventWindow.CreateWritingCompleteWindow(-1, null));
								this.ap_.player.actionState[1] = 1;
								// Once the list passes 999 entries, the oldest comic is resolved
								// first if it is in state 2 or 9 and then removed, one per
								// completion.
								if (999 < this.ap_.comicList_.Size())
								{
									if (this.ap_.CheckExeEvent(56))
									{
										this.ap_.ExeFixedEvent(56);
									}
									Comic comic2 = (Comic)this.ap_.comicList_.ElementAt(0);
									if (comic2.comicState_ == 2 || comic2.comicState_ == 9)
									{
										if (comic2.comicState_ == 2)
										{
											if (AppData.DEBUG_INFO)
											{
												Log.Info(comic2.createID_ + "作 特殊投稿判定", null);
											}
											GameScene gameScene = (GameScene)CanvasEx.GetExeProcess(this.gc_);
											gameScene.Pro15Hour(comic2);
										}
										if (comic2.comicState_ == 9)
										{
											if (AppData.DEBUG_INFO)
											{
												Log.Info(comic2.createID_ + "作 特殊读切判定", null);
											}
											GameScene gameScene2 = (GameScene)CanvasEx.GetExeProcess(this.gc_);
											gameScene2.ProReadOneResult(comic2);
										}
									}
									this.ap_.comicList_.RemoveElementAt(0);
								}
							}
							// Experience is tripled, so the 3 above becomes 9.
							exp *= 3;
							if (0 < exp)
							{
								this.ap_.subEvent.AddElement(EventWindow.CreateGetExp(-1, exp, string.Empty));
								this.ap_.player.stateList[13] += exp;
								// The bonus is (exp / 2 + 1) scaled by setting_[3] over
								// stateList[20], truncated. With exp 9, 30 and 60 it is 5 * 0.5 =
								// 2.5, which becomes 2, and the extra award is 4 + 2 = 6.
								int knowledgeBonus = (int)((float)(exp / 2 + 1) * ((float)comic.setting_[3] / (float)this.ap_.player.stateList[20]));
								if (knowledgeBonus > 0)
								{
									int bonusExp = exp / 2 + knowledgeBonus;
									this.ap_.subEvent.AddElement(EventWindow.CreateGetExp(-1, bonusExp, "……\n投入知识" + comic.setting_[3] + " 追加奖励"));
									this.ap_.player.stateList[13] += bonusExp;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The sleep program. The player walks to a bed and then sleeps each hour; an assistant
		/// walks to the nearest enabled door and disappears on arrival.
		/// </summary>
		private void ProSleepMode()
		{
			if (this.commonStep_ == 0)
			{
				// Bed targets come from SetWalkPoint(2, 1): the last room with attribute 2 (or 7)
				// and its first defType 1 object.
				if (this.defType_ == 0)
				{
					this.ScrGoBed();
					this.commonStep_ = 1;
					return;
				}
				if (CanvasEx.GetRandInt(this.gc_, 100) <= 30 && this.ap_.player.CheckReturnTime())
				{
					int[] balloons = new int[]
					{
						15,
						16,
						13
					};
					this.SetBalloon(balloons[CanvasEx.GetRandInt(this.gc_, balloons.Length)]);
				}
				Vector vector = this.ap_.GetRoomAllObj();
				RoomObject nearestDoor = null;
				int footX = this.pos_.x / 4096 + 12;
				int footY = this.pos_.y / 4096 + 27;
				// Distances are squared pixel distances from the feet at pos_ / 4096 + (12, 27),
				// which is enough for picking the nearest.
				int nearestDistSq = int.MaxValue;
				for (int i = 0; i < vector.Size(); i++)
				{
					RoomObject roomObj = (RoomObject)vector.ElementAt(i);
					if (roomObj.defType == 5 && roomObj.doorEnableFlag_ == 0)
					{
						int dx = roomObj.humanPos_.x - footX;
						int dy = roomObj.humanPos_.y - footY;
						int distSq = dx * dx + dy * dy;
						if (distSq < nearestDistSq)
						{
							nearestDistSq = distSq;
							nearestDoor = roomObj;
						}
					}
				}
				this.SetNextAnime(nearestDoor, false);
				// Throws if no enabled door exists, because nearestDoor stays null.
				this.walkGoalPos_ = new Vector2D(nearestDoor.humanPos_);
				this.moveScrNum_ = 1;
				if (this.rootHistory_ != null)
				{
					for (int j = 0; j < this.rootHistory_.Length; j++)
					{
						this.rootHistory_[j] = 1;
					}
				}
				this.commonStep_ = 2;
				return;
			}
			else if (this.commonStep_ == 1)
			{
				this.ScrSleep();
				this.actionState = 2;
				this.nextActionState = 0;
				return;
			}
			else
			{
				// Arrival is seen when MoveProcess has set moveScrNum_ back to 0. The assistant
				// then hides with the same stagger used elsewhere.
				if (this.commonStep_ == 2 && this.moveScrNum_ == 0)
				{
					this.moveWait_ = (this.arrayID_ + 1) * 5;
					this.actionState = 4;
					this.nextActionState = 0;
				}
				return;
			}
		}

		/// <summary>
		/// The rest program runs the steps wait at desk, pick an object, walk to it, and watch it,
		/// then repeats.
		/// </summary>
		private void ProRestMode()
		{
			// The player runs every tick. An assistant runs only while not walking, and any other
			// defType_ never runs here.
			if (this.defType_ != 0 && (this.defType_ != 1 || this.moveScrNum_ != 0))
			{
				return;
			}
			if (this.commonStep_ == 0)
			{
				this.errLine_ = 0;
				if (this.ap_.player.CheckMorning())
				{
					this.assiGoingWorkFlag_ = 0;
					if (CanvasEx.GetRandInt(this.gc_, 100) <= 40)
					{
						int[] balloons = new int[]
						{
							0,
							74,
							78
						};
						this.SetBalloon(balloons[CanvasEx.GetRandInt(this.gc_, balloons.Length)], 20, 5);
					}
				}
				this.errLine_ = 1;
				// restModeReturnDesk_ is 0 only right after a watch, so the flag passed is true on
				// that return trip.
				this.ScrGoDesk(this.restModeReturnDesk_ == 0);
				this.restModeReturnDesk_ = 1;
				this.restModeDeskWaitTime_ = CanvasEx.GetRand(this.gc_, 30, 60);
				this.commonStep_ = 1;
				bool hasPlayerWatchObj = false;
				// For the player, any object with watchPlayerFlag_ 0 skips the desk wait and goes
				// straight to watching it.
				if (this.defType_ == 0)
				{
					Vector vector = this.ap_.GetRoomAllObj();
					for (int i = 0; i < vector.Size(); i++)
					{
						RoomObject roomObject = (RoomObject)vector.ElementAt(i);
						if (roomObject.watchPlayerFlag_ == 0)
						{
							hasPlayerWatchObj = true;
						}
					}
				}
				if (hasPlayerWatchObj)
				{
					this.ScrGoSome(true);
					this.commonStep_ = 3;
				}
				this.errLine_ = 2;
			}
			else if (this.commonStep_ == 1)
			{
				this.errLine_ = 0;
				this.assiGoingWorkFlag_ = 1;
				this.actionState = 1;
				if (this.ScrDeskWait())
				{
					this.commonStep_ = 2;
				}
				this.errLine_ = 1;
			}
			else if (this.commonStep_ == 2)
			{
				this.ScrGoSome(true);
				this.restModeSomeMoveTime_ = CanvasEx.GetRand(this.gc_, 180, 240);
				// Desk objects (defType 0) always get exactly 180 minutes of watching; other
				// objects get 180 to 240.
				RoomObject roomObj = this.ap_.GetRoomObj(this.watchObjRoomPos_.x, this.watchObjRoomPos_.y, this.watchObjIndex_);
				if (roomObj.defType == 0)
				{
					this.restModeSomeMoveTime_ = 180;
				}
				this.commonStep_ = 3;
			}
			else if (this.commonStep_ == 3)
			{
				this.actionState = 6;
				this.nextActionState = 0;
				RoomObject roomObj = this.ap_.GetRoomObj(this.watchObjRoomPos_.x, this.watchObjRoomPos_.y, this.watchObjIndex_);
				if (this.ScrSomeMove())
				{
					// The object is looked up again because ScrSomeMove may have given it an item.
					roomObj = this.ap_.GetRoomObj(this.watchObjRoomPos_.x, this.watchObjRoomPos_.y, this.watchObjIndex_);
					if (roomObj != null)
					{
						roomObj.watchLockFlag_ = 1;
					}
					this.restModeBalloon_ = int.MinValue;
					this.restModeReturnDesk_ = 0;
					this.commonStep_ = 0;
				}
			}
			if (this.restModeOldStep_ != this.commonStep_)
			{
				this.restModeOldStep_ = this.commonStep_;
				if (this.rootHistory_ != null)
				{
					for (int j = 0; j < this.rootHistory_.Length; j++)
					{
						this.rootHistory_[j] = 1;
					}
				}
			}
		}

		/// <summary>
		/// Returns the first desk (defType 0) registered to this character: int.MaxValue for the
		/// player, assistantID_ for an assistant. Returns null when there is none.
		/// </summary>
		private RoomObject GetMyDesk()
		{
			Vector vector = this.ap_.GetRoomAllObj();
			for (int i = 0; i < vector.Size(); i++)
			{
				RoomObject roomObject = (RoomObject)vector.ElementAt(i);
				if (roomObject.defType == 0)
				{
					if (this.defType_ == 0)
					{
						if (roomObject.deskRegistNum_ == int.MaxValue)
						{
							return roomObject;
						}
					}
					else if (roomObject.deskRegistNum_ == this.assistantID_)
					{
						return roomObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Starts the walk to a desk. The player takes the first defType 3 object in the room
		/// SetWalkPoint(3, 3) picks and registers every seat and desk there with int.MaxValue. An
		/// assistant walks to the first seat registered to it in a room with attribute 4. If none
		/// is found, nothing changes.
		/// </summary>
		public void ScrGoDesk(bool flag)
		{
			if (this.defType_ == 0)
			{
				Room room = this.SetWalkPoint(3, 3);
				for (int i = 0; i < room.obj_.Length; i++)
				{
					if (room.obj_[i].defType == 3 || room.obj_[i].defType == 0)
					{
						room.obj_[i].deskRegistNum_ = int.MaxValue;
					}
				}
				return;
			}
			Room room2 = null;
			for (int j = 0; j < this.ap_.room_.Length; j++)
			{
				for (int k = 0; k < this.ap_.room_[j].Length; k++)
				{
					if (this.ap_.room_[j][k] != null && this.ap_.room_[j][k].attribute_ == 4)
					{
						room2 = this.ap_.room_[j][k];
						for (int l = 0; l < room2.obj_.Length; l++)
						{
							RoomObject roomObject = room2.obj_[l];
							if (roomObject.defType == 3 && roomObject.deskRegistNum_ == this.assistantID_)
							{
								this.SetNextAnime(roomObject, false);
								this.walkGoalPos_ = new Vector2D(roomObject.humanPos_);
								this.moveScrNum_ = 1;
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs each tick while idling at a desk. It shows the sitting pose and turns the head,
		/// then on each forward game minute takes 10 off the wait, unless the hour falls in the
		/// rest hours of the current life rhythm. Returns true once the wait reaches 0.
		/// </summary>
		private bool ScrDeskWait()
		{
			if (this.animState_ == 9)
			{
				this.ChangeAnimeState(8);
			}
			if (this.animState_ == 11)
			{
				this.ChangeAnimeState(10);
			}
			bool faceFront = false;
			if (this.restModeDeskWaitTime_ <= 50)
			{
				faceFront = true;
			}
			this.HeadAngleChange(faceFront);
			bool countDown = true;
			int lifeRhythm = this.ap_.player.stateList[9];
			// While actionState[1] is 1, the rhythm comes from ap_.lifeRyhthm_ instead of
			// stateList[9].
			if (this.ap_.player.actionState[1] == 1)
			{
				lifeRhythm = this.ap_.lifeRyhthm_;
			}
			if (lifeRhythm == 2 || lifeRhythm == 3)
			{
				// Rhythms 2 and 3 pause the countdown after hour 19, for example hour 20 gives 21
				// - 20 - 2 = -1. Rhythm 1 pauses after hour 22, and rhythm 0 pauses from hour 1 to
				// 8.
				if (21 - this.ap_.player.stateList[5] - 2 < 0)
				{
					countDown = false;
				}
			}
			if (lifeRhythm == 1 && 24 - this.ap_.player.stateList[5] - 2 < 0)
			{
				countDown = false;
			}
			if (lifeRhythm == 0)
			{
				int hour = this.ap_.player.stateList[5];
				if (1 <= hour && hour < 9)
				{
					countDown = false;
				}
			}
			if (countDown && this.ap_.player.GetForwardMinute() != 0)
			{
				this.restModeDeskWaitTime_ -= 10;
				// Balloons are considered only while 100 to 199 minutes remain, so a wait drawn
				// from 30 to 60 never reaches this.
				if (100 <= this.restModeDeskWaitTime_ && this.restModeDeskWaitTime_ < 200)
				{
					bool requestWaiting = false;
					if (this.defType_ == 0 && this.ap_.player.requestIndex_ != int.MinValue && this.ap_.player.requestState_[this.ap_.player.requestIndex_] != 0)
					{
						if (this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 1)
						{
							requestWaiting = true;
						}
						if (this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 2 && this.ap_.player.serialIndex_ == int.MinValue)
						{
							requestWaiting = true;
						}
						if (requestWaiting)
						{
							for (int i = 0; i < this.ap_.comicList_.Size(); i++)
							{
								Comic comic = (Comic)this.ap_.comicList_.ElementAt(i);
								if (comic.comicState_ == 4)
								{
									requestWaiting = false;
								}
							}
						}
					}
					if (requestWaiting && this.balloonType_ == int.MinValue)
					{
						this.SetBalloon(79);
					}
					else if (this.balloonType_ == int.MinValue && CanvasEx.GetRandInt(this.gc_, 100) <= 30)
					{
						this.SetBalloon(10);
					}
				}
				if (this.restModeDeskWaitTime_ <= 0)
				{
					this.restModeDeskWaitTime_ = 0;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Picks the object to watch next and, when flag is true, claims it and starts walking. The
		/// player first takes the last object with watchPlayerFlag_ 0. Everyone else alternates
		/// between the first seat found and, once deskWatchCount_ goes below 0, the least-watched
		/// free object. The final choice is random among free usable objects of the same kind.
		/// Returns the claimed object, or null on an error, which is logged with its step.
		/// </summary>
		private RoomObject ScrGoSome(bool flag)
		{
			int step = 0;
			RoomObject roomObject = null;
			try
			{
				Vector vector = this.ap_.GetRoomAllObj();
				roomObject = null;
				if (this.defType_ == 0)
				{
					for (int i = 0; i < vector.Size(); i++)
					{
						RoomObject candidate = (RoomObject)vector.ElementAt(i);
						if (candidate.watchPlayerFlag_ == 0)
						{
							roomObject = candidate;
						}
					}
				}
				step = 1;
				int minWatchCount = int.MaxValue;
				if (roomObject == null)
				{
					RoomObject chosen = null;
					if (this.deskWatchCount_ < 0)
					{
						this.deskWatchCount_ = CanvasEx.GetRand(this.gc_, 3, 6);
						for (int j = 0; j < vector.Size(); j++)
						{
							RoomObject candidate = (RoomObject)vector.ElementAt(j);
							if (candidate.watchLockFlag_ == 1 && candidate.watchPlayerFlag_ == 1 && (candidate.defType == 2 || candidate.defType == 3))
							{
								// Watch totals are summed across characters in
								// ap_.player.watchItemAllTime.
								int watchCount = this.ap_.player.watchItemAllTime[candidate.defType][candidate.objType_];
								if (candidate.defType == 3)
								{
									// For a seat the count is read from the element just before it
									// in the object list, so this relies on each seat directly
									// following its paired object.
									RoomObject desk = (RoomObject)vector.ElementAt(j - 1);
									watchCount = this.ap_.player.watchItemAllTime[desk.defType][desk.objType_];
								}
								bool usable = false;
								if (candidate.defType == 3)
								{
									// Seats must be registered to this character: int.MaxValue for
									// the player, assistantID_ for an assistant. Other objects
									// always qualify.
									if (this.defType_ == 0)
									{
										usable = (candidate.deskRegistNum_ == int.MaxValue);
									}
									else
									{
										usable = (candidate.deskRegistNum_ == this.assistantID_);
									}
								}
								else
								{
									usable = true;
								}
								if (watchCount < minWatchCount && usable)
								{
									minWatchCount = watchCount;
									chosen = candidate;
								}
							}
						}
					}
					else
					{
						// In this branch the first seat found is taken without checking its lock
						// or owner; the matching step below applies those filters.
						this.deskWatchCount_--;
						for (int k = 0; k < vector.Size(); k++)
						{
							RoomObject candidate = (RoomObject)vector.ElementAt(k);
							if (candidate.defType == 3)
							{
								chosen = candidate;
								break;
							}
						}
					}
					step = 2;
					// Every free object of the chosen defType and objType goes into the pool, so
					// equal objects share the visits at random.
					Vector matches = new Vector();
					for (int l = 0; l < vector.Size(); l++)
					{
						RoomObject candidate = (RoomObject)vector.ElementAt(l);
						if (candidate.watchLockFlag_ == 1 && candidate.watchPlayerFlag_ == 1 && chosen.defType == candidate.defType && chosen.objType_ == candidate.objType_)
						{
							bool usable = false;
							if (candidate.defType == 3)
							{
								if (this.defType_ == 0)
								{
									usable = (candidate.deskRegistNum_ == int.MaxValue);
								}
								else
								{
									usable = (candidate.deskRegistNum_ == this.assistantID_);
								}
							}
							else
							{
								usable = true;
							}
							if (usable)
							{
								matches.AddElement(candidate);
							}
						}
					}
					// Throws if no object matched, because chosen or the empty list cannot be
					// used; the catch logs the step number.
					roomObject = (RoomObject)matches.ElementAt(CanvasEx.GetRandInt(this.gc_, matches.Size()));
					step = 3;
				}
				step = 4;
				if (flag && roomObject != null)
				{
					this.SetNextAnime(roomObject, true);
					this.walkGoalPos_ = new Vector2D(roomObject.humanPos_);
					// The object is stored by room position and index and looked up again, and
					// watchLockFlag_ 0 keeps other characters from picking it.
					this.watchObjRoomPos_.Copy(roomObject.roomPos_);
					this.watchObjIndex_ = roomObject.arrayID_;
					roomObject = this.ap_.GetRoomObj(this.watchObjRoomPos_.x, this.watchObjRoomPos_.y, this.watchObjIndex_);
					roomObject.watchLockFlag_ = 0;
					this.moveScrNum_ = 1;
					// The first planning call runs at once, so the walk pose and route are set on
					// this same tick.
					this.MoveProcess();
				}
				step = 5;
			}
			catch (System.Exception t)
			{
				Log.Info("scrGoSome err line=" + step, null);
				Log.Info(t);
			}
			return roomObject;
		}

		/// <summary>
		/// Runs each tick while watching. It rolls a balloon once, plays the object's pose, and
		/// adds watch time each forward minute when no balloon is showing. Returns true when a
		/// 640-point cycle completes or the watch time runs out. Exceptions are logged with
		/// errLine_ and give false.
		/// </summary>
		private bool ScrSomeMove()
		{
			try
			{
				this.errLine_ = 111;
				RoomObject roomObj = this.ap_.GetRoomObj(this.watchObjRoomPos_.x, this.watchObjRoomPos_.y, this.watchObjIndex_);
				this.errLine_ = 112;
				int returnTime = this.ap_.player.GetReturnTime();
				this.errLine_ = 113;
				// Percent of the current 640-point cycle; 128 points gives 20.
				int watchPercent = this.watchItemTime_[roomObj.defType][roomObj.objType_] * 100 / 640;
				this.errLine_ = 114;
				// The balloon roll happens only with a return time of 2 or more, at most 20
				// percent of a cycle watched and at least 50 minutes left. It then sets
				// restModeBalloon_, so it does not repeat during this watch.
				if (2 <= returnTime && watchPercent <= 20 && 50 <= this.restModeSomeMoveTime_)
				{
					bool requestWaiting = false;
					if ((this.defType_ == 0 && this.defType_ == 0) && this.ap_.player.requestIndex_ != int.MinValue && this.ap_.player.requestState_[this.ap_.player.requestIndex_] != 0)
					{
						if (this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 1)
						{
							requestWaiting = true;
						}
						if (this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 2 && this.ap_.player.serialIndex_ == int.MinValue)
						{
							requestWaiting = true;
						}
						if (requestWaiting)
						{
							for (int i = 0; i < this.ap_.comicList_.Size(); i++)
							{
								Comic comic = (Comic)this.ap_.comicList_.ElementAt(i);
								if (comic.comicState_ == 4)
								{
									requestWaiting = false;
								}
							}
						}
					}
					if (this.restModeBalloon_ == int.MinValue)
					{
						if (CanvasEx.GetRandInt(this.gc_, 100) <= 80)
						{
							this.restModeBalloon_ = this.GetBalloonType(roomObj.defType, roomObj.objType_);
							if (!requestWaiting)
							{
								this.SetBalloon(this.restModeBalloon_);
							}
							else
							{
								this.SetBalloon(79);
							}
						}
						else
						{
							this.restModeBalloon_ = -99;
						}
					}
				}
				this.errLine_ = 1;
				// States 17 and 18 play once and then hand over to standing poses 2 and 4 for the
				// rest of the watch.
				if (this.animState_ == 17 || this.animState_ == 18)
				{
					this.animCount.Count();
					this.errLine_ = 221;
					if (Human.animList[this.animState_].Length - 1 < this.animCount.GetPassCount())
					{
						this.errLine_ = 222;
						int standState = 2;
						if (this.animState_ == 18)
						{
							standState = 4;
						}
						this.ChangeAnimeState(standState);
					}
					this.errLine_ = 223;
					return false;
				}
				if (roomObj.defType == 0)
				{
					this.HeadAngleChange(false);
				}
				else
				{
					this.errLine_ = 224;
					if (Human.animList[this.animState_].Length - 1 < this.animCount.GetPassCount())
					{
						this.animCount.Reset();
					}
					this.animCount.CountTypePassCountLoop(false, Human.animList[this.animState_].Length - 1);
					this.errLine_ = 225;
				}
				this.errLine_ = 2;
				// Watch time grows only while no balloon shows, because balloonLife_ reaches
				// int.MinValue only after FrmProcess clears the balloon. At 20 per minute a cycle
				// takes 32 forward minutes.
				if (this.ap_.player.GetForwardMinute() != 0 && this.balloonLife_ <= -20)
				{
					int addTime = 20;
					if (this.restModeBalloon_ == -99)
					{
						addTime = 20;
					}
					this.watchItemTime_[roomObj.defType][roomObj.objType_] += addTime;
					this.errLine_ = 3;
					// A completed cycle raises the shared watch total and this object kind's
					// counters. Then each eventScript row of the form [threshold, chance, item]
					// counts up and, on reaching its threshold, rolls for an item drop.
					if (this.watchItemTime_[roomObj.defType][roomObj.objType_] % 640 == 0)
					{
						this.errLine_ = 4;
						this.ap_.player.watchItemAllTime[roomObj.defType][roomObj.objType_]++;
						this.errLine_ = 444;
						ObjectData objectData = this.ap_.objData_[roomObj.defType][roomObj.objType_];
						this.errLine_ = 555;
						objectData.materMaxExpCount_++;
						this.errLine_ = 5;
						int dropBonus = 0;
						Vector vector = this.ap_.GetRoomAllObj();
						for (int j = 0; j < vector.Size(); j++)
						{
							RoomObject roomObject = (RoomObject)vector.ElementAt(j);
							// Any defType 4 object whose data name matches the fixed name adds 20
							// to every drop chance.
							if (roomObject.defType == 4 && this.ap_.objData_[roomObject.defType][roomObject.objType_].name.Equals("个人剧场"))
							{
								dropBonus = 20;
							}
						}
						for (int k = 0; k < objectData.eventScript.Length; k++)
						{
							this.errLine_ = 11;
							objectData.meterMaxCount_[k]++;
							int[] eventRow = objectData.eventScript[k];
							this.errLine_ = 12;
							if (1 < eventRow.Length)
							{
								this.errLine_ = 13;
								if (eventRow[0] <= objectData.meterMaxCount_[k])
								{
									this.errLine_ = 14;
									objectData.meterMaxCount_[k] = 0;
									if (CanvasEx.GetRandInt(this.gc_, 100) <= eventRow[1] + dropBonus)
									{
										MySprite mySprite;
										if (roomObj.defType == 2)
										{
											mySprite = RoomObject.itemDrawInfo[this.ap_.objData_[roomObj.defType][roomObj.objType_].imgID_][roomObj.angle_];
										}
										else if (roomObj.defType == 4)
										{
											mySprite = RoomObject.roomDrawInfo[0];
										}
										else
										{
											mySprite = RoomObject.objList[roomObj.defType][0][0];
										}
										this.SetBalloon(77);
										// The item is centred on the object's sprite, minus 8
										// pixels on each axis.
										roomObj.item_ = ObjectBase.CreateItem(eventRow[2], mySprite.x + roomObj.pos_.x + mySprite.w / 2 - 8, mySprite.y + roomObj.pos_.y + mySprite.h / 2 - 8);
										if (this.ap_.CheckExeEvent(48))
										{
											this.ap_.ExeFixedEvent(48);
										}
									}
									this.errLine_ = 15;
								}
							}
						}
						this.errLine_ = 6;
						// Each effect entry with code 8 in the object's meter effect spawns a
						// parameter popup with a random gain between its two bounds. Balloon 76 is
						// shown unless the item balloon 77 was just set.
						foreach (int[] effect in this.ap_.dataList_[objectData.meterMaxEffect_])
						{
							if (effect[0] == 8)
							{
								int gain = CanvasEx.GetRand(this.gc_, effect[1], effect[2]);
								int iconX = 0;
								int iconY = 0;
								if (roomObj.defType != 0)
								{
									iconX = roomObj.pos_.x + 10;
									iconY = roomObj.pos_.y - 64;
								}
								else if (roomObj.angle_ == 2)
								{
									iconX = roomObj.pos_.x - 16;
									iconY = roomObj.pos_.y - 62;
								}
								else
								{
									iconX = roomObj.pos_.x - 16;
									iconY = roomObj.pos_.y - 62;
								}
								if (this.balloonType_ != 77)
								{
									this.SetBalloon(76, 20, 7);
								}
								this.ap_.moveIcon_.AddElement(ObjectBase.CreateParamUpObj(2, gain, iconX, iconY, 0));
							}
						}
						this.watchItemTime_[roomObj.defType][roomObj.objType_] = 0;
						this.errLine_ = 7;
						return true;
					}
					// An object with watchPlayerFlag_ other than 1 keeps the time at 1, so that
					// watch ends only through a completed cycle.
					if (roomObj.watchPlayerFlag_ == 1)
					{
						this.restModeSomeMoveTime_ -= 10;
					}
					else
					{
						this.restModeSomeMoveTime_ = 1;
					}
					if (this.restModeSomeMoveTime_ <= 0)
					{
						return true;
					}
				}
			}
			catch (System.Exception t)
			{
				Log.Info("scrSomeMove errLine=" + this.errLine_, null);
				Log.Info(t);
			}
			return false;
		}

		/// <summary>
		/// Sets a walk to the first defType 1 object in the room with attribute 2 or 7.
		/// </summary>
		private void ScrGoBed()
		{
			this.SetWalkPoint(2, 1);
		}

		/// <summary>
		/// Each game hour while sleeping adds 8 points plus 3 for each defType 4 object with the
		/// fixed name. With two such objects that is 14, capped at totalParam[0] * 10.
		/// </summary>
		private void ScrSleep()
		{
			int[] totalParam = this.ap_.player.GetTotalParam();
			if (this.ap_.player.GetForwardHour() != 0)
			{
				this.ap_.player.physicalPoint_ += 8;
				int hotSpringCount = 0;
				Vector vector = this.ap_.GetRoomAllObj();
				for (int i = 0; i < vector.Size(); i++)
				{
					RoomObject roomObject = (RoomObject)vector.ElementAt(i);
					if (roomObject.defType == 4 && this.ap_.objData_[roomObject.defType][roomObject.objType_].name.Equals("温泉"))
					{
						hotSpringCount++;
					}
				}
				this.ap_.player.physicalPoint_ += 3 * hotSpringCount;
				if (totalParam[0] * 10 <= this.ap_.player.physicalPoint_)
				{
					this.ap_.player.physicalPoint_ = totalParam[0] * 10;
				}
			}
		}

		/// <summary>
		/// Advances the walk state machine by one tick: phase 1 plans a leg, phase 2 crosses toward
		/// the next room's entry point, and phase 3 walks inside the goal room and settles on
		/// arrival. Returns false only once the character is idle. Any exception is logged, resets
		/// the character with MoveStateInit and returns true.
		/// </summary>
		public bool MoveProcess()
		{
			string text = string.Empty;
			if (this.moveScrNum_ != 0)
			{
				this.animCount.CountTypePassCountLoop(false, Human.animList[this.animState_].Length - 1);
			}
			int num = 0;
			try
			{
				if (this.moveScrNum_ == 1)
				{
					this.moveStartWait_ = 3;
					if (this.walkGoalPos_ == null)
					{
						return true;
					}
					// Assistants do not count down during sleep time, so they stay hidden until it
					// ends.
					if (this.defType_ == 1)
					{
						if (!this.ap_.player.CheckSleepTime())
						{
							this.moveWait_--;
						}
					}
					else
					{
						this.moveWait_--;
					}
					if (0 < this.moveWait_)
					{
						return true;
					}
					this.moveWait_ = 0;
					num = 1;
					Vector2D footPos = this.GetFootPos();
					Vector2D goalRoomPos = this.ap_.GetRoomArrayPos(this.walkGoalPos_.x, this.walkGoalPos_.y);
					Vector2D footRoomPos = this.ap_.GetRoomArrayPos(footPos.x, footPos.y);
					if (AppData.DEBUG_INFO)
					{
						if (footPos == null && AppData.DEBUG_INFO)
						{
							Log.Info("foot null", null);
						}
						if (goalRoomPos == null)
						{
							if (AppData.DEBUG_INFO)
							{
								Log.Info("goal null", null);
							}
							if (AppData.DEBUG_INFO)
							{
								Log.Info(string.Concat(new object[]
								{
									"x=",
									this.walkGoalPos_.x,
									"y=",
									this.walkGoalPos_.y
								}), null);
							}
						}
						if (footRoomPos == null && AppData.DEBUG_INFO)
						{
							Log.Info("Apos null", null);
						}
					}
					num = 1;
					int dx = this.walkGoalPos_.x - footPos.x;
					int dy = this.walkGoalPos_.y - footPos.y;
					int walkDist = CanvasEx.Sqrt(this.gc_, dx * dx + dy * dy);
					// Distances over 200 pixels use the fastest class and over 100 the middle one.
					// The class holds for the whole leg.
					if (200 < walkDist)
					{
						this.speedType_ = 2;
					}
					else if (100 < walkDist)
					{
						this.speedType_ = 1;
					}
					else
					{
						this.speedType_ = 0;
					}
					num = 2;
					// Goal in the current room: start from the walk point nearest the feet and aim
					// for the walk point nearest the goal.
					if (goalRoomPos.x == footRoomPos.x && goalRoomPos.y == footRoomPos.y)
					{
						num = 3;
						this.rootNextPos_ = this.GetNearPoint(footPos.x, footPos.y);
						Room room = this.ap_.GetRoom(footRoomPos.x, footRoomPos.y);
						int minDist = int.MaxValue;
						foreach (Vector2D walkPos in AppData.roomWalkPos[room.roomType_])
						{
							int pointDx = this.walkGoalPos_.x - (walkPos.x + room.pos_.x);
							int pointDy = this.walkGoalPos_.y - (walkPos.y + room.pos_.y);
							int pointDist = CanvasEx.Sqrt(this.gc_, pointDx * pointDx + pointDy * pointDy);
							if (pointDist < minDist)
							{
								minDist = pointDist;
								this.rootGoalPos_.x = walkPos.x + room.pos_.x;
								this.rootGoalPos_.y = walkPos.y + room.pos_.y;
							}
						}
						dx = this.walkGoalPos_.x - footPos.x;
						dy = this.walkGoalPos_.y - footPos.y;
						int goalDist = CanvasEx.Sqrt(this.gc_, dx * dx + dy * dy);
						int viewScale = 10;
						if (this.walkTargetType_ == 1)
						{
							viewScale = 13;
						}
						// Within the arrival radius, the goal is taken directly when the nearest
						// walk point lies behind the feet relative to it, which shows as a
						// negative dot product.
						if (goalDist <= this.viewArea_ * viewScale / 10)
						{
							Vector2D toNext = new Vector2D(this.rootNextPos_.x - footPos.x, this.rootNextPos_.y - footPos.y);
							Vector2D toGoal = new Vector2D(this.walkGoalPos_.x - footPos.x, this.walkGoalPos_.y - footPos.y);
							int dot = toNext.x * toGoal.x + toNext.y * toGoal.y;
							if (dot < 0)
							{
								this.rootNextPos_ = new Vector2D(this.walkGoalPos_);
							}
						}
						else
						{
							minDist = int.MaxValue;
							int nearestIndex = int.MaxValue;
							// Otherwise the next point is the usable neighbour of the last point
							// that lies closest to the target walk point in top-view coordinates.
							// It replaces the start only when the start lies behind.
							int[] links = AppData.roomWalkPosIndex[room.roomType_][this.moveOldArray_];
							int num13 = this.ap_.TransormTopViewX(this.rootGoalPos_.x, this.rootGoalPos_.y);
							int num14 = this.ap_.TransormTopViewY(this.rootGoalPos_.x, this.rootGoalPos_.y);
							for (int i = 1; i < links.Length; i++)
							{
								if (this.rootHistory_[links[i]] != 0)
								{
									Vector2D vector2D4 = AppData.roomWalkPos[room.roomType_][links[i]];
									int num15 = this.ap_.TransormTopViewX(vector2D4.x + room.pos_.x, vector2D4.y + room.pos_.y);
									int num16 = this.ap_.TransormTopViewY(vector2D4.x + room.pos_.x, vector2D4.y + room.pos_.y);
									int num17 = num13 - num15;
									int num18 = num14 - num16;
									int num19 = CanvasEx.Sqrt(this.gc_, num17 * num17 + num18 * num18);
									if (num19 < minDist)
									{
										minDist = num19;
										nearestIndex = links[i];
									}
								}
							}
							Vector2D vector2D5 = AppData.roomWalkPos[room.roomType_][nearestIndex];
							int x = vector2D5.x + room.pos_.x;
							int y = vector2D5.y + room.pos_.y;
							Vector2D vector2D6 = new Vector2D(this.rootNextPos_.x - footPos.x, this.rootNextPos_.y - footPos.y);
							Vector2D vector2D7 = new Vector2D(x - footPos.x, y - footPos.y);
							int num20 = vector2D6.x * vector2D7.x + vector2D6.y * vector2D7.y;
							if (num20 < 0)
							{
								this.rootNextPos_ = new Vector2D(x, y);
								this.moveOldArray_ = nearestIndex;
								this.rootHistory_[nearestIndex] = 0;
							}
						}
						// With addSpeed false this call only sets the walk pose; pos_ does not
						// change until phase 3 moves.
						this.Move(this.rootNextPos_, true, this.MOVE_DEF_SPEED, false, false);
						this.moveScrNum_ = 3;
						num = 4;
					}
					else
					{
						num = 5;
						int roomDx = goalRoomPos.x - footRoomPos.x;
						int roomDy = goalRoomPos.y - footRoomPos.y;
						// Neighbouring rooms are tried horizontally first (left 2, right 3), then
						// vertically (up 0, down 1), and only in the direction of the goal room.
						int[] directions = new int[]
						{
							2,
							3,
							0,
							1
						};
						for (int j = 0; j < directions.Length; j++)
						{
							bool hasRoom = false;
							if (directions[j] == 0 && roomDy < 0 && this.ap_.GetRoom(footRoomPos.x, footRoomPos.y - 1) != null)
							{
								hasRoom = true;
							}
							if (directions[j] == 1 && 0 < roomDy && this.ap_.GetRoom(footRoomPos.x, footRoomPos.y + 1) != null)
							{
								hasRoom = true;
							}
							if (directions[j] == 2 && roomDx < 0 && this.ap_.GetRoom(footRoomPos.x - 1, footRoomPos.y) != null)
							{
								hasRoom = true;
							}
							if (directions[j] == 3 && 0 < roomDx && this.ap_.GetRoom(footRoomPos.x + 1, footRoomPos.y) != null)
							{
								hasRoom = true;
							}
							if (hasRoom)
							{
								Room[] rooms = new Room[2];
								rooms[0] = this.ap_.GetRoom(footRoomPos.x, footRoomPos.y);
								rooms[1] = this.ap_.GetRoom(footRoomPos.x + AppData.angleList[directions[j]].x, footRoomPos.y + AppData.angleList[directions[j]].y);
								// hasEdge[k][s] is true when room k has a walk point with
								// walkState s + 1. A crossing needs the matching edge in both
								// rooms, for example walkState 1 here and 2 there when going up.
								bool[][] hasEdge = JTool.MakeArray<bool[][]>(new int[]
								{
									2,
									4
								});
								for (int k = 0; k < hasEdge.Length; k++)
								{
									Vector2D[] walkPoints = AppData.roomWalkPos[rooms[k].roomType_];
									for (int l = 0; l < walkPoints.Length; l++)
									{
										if (walkPoints[l].walkState == 1)
										{
											hasEdge[k][0] = true;
										}
										if (walkPoints[l].walkState == 2)
										{
											hasEdge[k][1] = true;
										}
										if (walkPoints[l].walkState == 3)
										{
											hasEdge[k][2] = true;
										}
										if (walkPoints[l].walkState == 4)
										{
											hasEdge[k][3] = true;
										}
									}
								}
								Vector2D[] nextWalkPoints = AppData.roomWalkPos[rooms[1].roomType_];
								this.rootGoalPos_ = null;
								for (int m = 0; m < nextWalkPoints.Length; m++)
								{
									int entrySide = int.MinValue;
									if (directions[j] == 0 && hasEdge[0][0] && hasEdge[1][1] && nextWalkPoints[m].walkState == 2)
									{
										entrySide = 1;
									}
									else if (directions[j] == 1 && hasEdge[0][1] && hasEdge[1][0] && nextWalkPoints[m].walkState == 1)
									{
										entrySide = 0;
									}
									else if (directions[j] == 2 && hasEdge[0][2] && hasEdge[1][3] && nextWalkPoints[m].walkState == 4)
									{
										entrySide = 3;
									}
									else if (directions[j] == 3 && hasEdge[0][3] && hasEdge[1][2] && nextWalkPoints[m].walkState == 3)
									{
										entrySide = 2;
									}
									if (entrySide != int.MinValue)
									{
										// The first entry of the matched point's link row gives
										// the entry point used as the route target. It is
										// converted to world pixels just below.
										int entryIndex = AppData.roomWalkPosIndex[rooms[1].roomType_][m][0];
										this.rootGoalPos_ = new Vector2D(nextWalkPoints[entryIndex]);
										break;
									}
								}
								// Without a matching entry, rootGoalPos_ stays null, moveScrNum_
								// stays 1 and the next tick plans again.
								if (this.rootGoalPos_ != null)
								{
									this.rootGoalPos_.x += rooms[1].pos_.x;
									this.rootGoalPos_.y += rooms[1].pos_.y;
									this.rootNextPos_ = this.GetNearPoint(footPos.x, footPos.y);
									this.moveScrNum_ = 2;
									break;
								}
							}
						}
						if (!this.rootNextPos_.Equals(this.rootGoalPos_))
						{
							Room room2 = this.ap_.GetRoom(footRoomPos.x, footRoomPos.y);
							int minDistSq = int.MaxValue;
							int nearestIndex = int.MaxValue;
							int[] links = AppData.roomWalkPosIndex[room2.roomType_][this.moveOldArray_];
							// The links row starts with the last point itself; candidates are read
							// from index 1 on, and only when that point is an inner point
							// (walkState 0).
							int walkState = AppData.roomWalkPos[room2.roomType_][links[0]].walkState;
							if (walkState == 0)
							{
								int num27 = this.ap_.TransormTopViewX(this.rootGoalPos_.x, this.rootGoalPos_.y);
								int num28 = this.ap_.TransormTopViewY(this.rootGoalPos_.x, this.rootGoalPos_.y);
								for (int n = 1; n < links.Length; n++)
								{
									if (this.rootHistory_[links[n]] != 0)
									{
										Vector2D vector2D8 = AppData.roomWalkPos[room2.roomType_][links[n]];
										int num29 = this.ap_.TransormTopViewX(vector2D8.x + room2.pos_.x, vector2D8.y + room2.pos_.y);
										int num30 = this.ap_.TransormTopViewY(vector2D8.x + room2.pos_.x, vector2D8.y + room2.pos_.y);
										int num31 = num27 - num29;
										int num32 = num28 - num30;
										int num33 = num31 * num31 + num32 * num32;
										if (num33 < minDistSq)
										{
											minDistSq = num33;
											nearestIndex = links[n];
										}
									}
								}
								Vector2D vector2D9 = AppData.roomWalkPos[room2.roomType_][nearestIndex];
								int num34 = vector2D9.x + room2.pos_.x;
								int num35 = vector2D9.y + room2.pos_.y;
								Vector2D vector2D10 = new Vector2D(this.rootNextPos_.x - footPos.x, this.rootNextPos_.y - footPos.y);
								Vector2D vector2D11 = new Vector2D(num34 - footPos.x, num35 - footPos.y);
								int num36 = vector2D10.x * vector2D11.x + vector2D10.y * vector2D11.y;
								if (num36 < 0)
								{
									this.rootNextPos_ = new Vector2D(num34, num35);
									this.moveOldArray_ = nearestIndex;
									this.rootHistory_[nearestIndex] = 0;
								}
							}
						}
						this.Move(this.rootNextPos_, true, this.MOVE_DEF_SPEED, false, false);
						num = 6;
					}
				}
				if (this.moveScrNum_ == 2)
				{
					// A loop of at most one pass, used so passes = 0 can stop further passes.
					for (int passes = 1, pass = 0; pass < passes; pass++)
					{
						// Move returns true once the feet reach rootNextPos_.
						if (this.Move(this.rootNextPos_, true, this.MOVE_DEF_SPEED, false, true))
						{
							// Reaching the entry point hands control back to planning, which runs
							// at once and now finds the goal room or the next crossing.
							if (this.rootNextPos_.Equals(this.rootGoalPos_))
							{
								this.moveScrNum_ = 1;
								this.MoveProcess();
								return true;
							}
							num = 1;
							Vector2D footPos2 = this.GetFootPos();
							Vector2D footRoomPos = this.ap_.GetRoomArrayPos(footPos2.x, footPos2.y);
							Room room3 = this.ap_.GetRoom(footRoomPos.x, footRoomPos.y);
							num = 2;
							int minDistSq = int.MaxValue;
							int nearestIndex = int.MaxValue;
							int[] links = AppData.roomWalkPosIndex[room3.roomType_][this.moveOldArray_];
							int walkState2 = AppData.roomWalkPos[room3.roomType_][links[0]].walkState;
							if (walkState2 != 0)
							{
								Vector2D goalRoomPos = this.ap_.GetRoomArrayPos(this.walkGoalPos_.x, this.walkGoalPos_.y);
								int roomDx = goalRoomPos.x - footRoomPos.x;
								int roomDy = goalRoomPos.y - footRoomPos.y;
								int angleType = -1;
								// An edge point facing the goal room's direction jumps straight to
								// the entry point and re-runs this phase.
								if (roomDy < 0 && walkState2 == 1)
								{
									angleType = 0;
								}
								if (roomDy > 0 && walkState2 == 2)
								{
									angleType = 1;
								}
								if (roomDx < 0 && walkState2 == 3)
								{
									angleType = 2;
								}
								if (roomDx > 0 && walkState2 == 4)
								{
									angleType = 3;
								}
								if (angleType != -1)
								{
									this.rootNextPos_.x = this.rootGoalPos_.x;
									this.rootNextPos_.y = this.rootGoalPos_.y;
									this.MoveProcess();
									return true;
								}
							}
							num = 3;
							int num42 = this.ap_.TransormTopViewX(this.rootGoalPos_.x, this.rootGoalPos_.y);
							int num43 = this.ap_.TransormTopViewY(this.rootGoalPos_.x, this.rootGoalPos_.y);
							// Only points still marked 1 are candidates, so a route never steps
							// back onto a point used on this trip.
							for (int i = 1; i < links.Length; i++)
							{
								if (this.rootHistory_[links[i]] == 1)
								{
									Vector2D vector2D12 = AppData.roomWalkPos[room3.roomType_][links[i]];
									int num45 = this.ap_.TransormTopViewX(vector2D12.x + room3.pos_.x, vector2D12.y + room3.pos_.y);
									int num46 = this.ap_.TransormTopViewY(vector2D12.x + room3.pos_.x, vector2D12.y + room3.pos_.y);
									int num47 = num42 - num45;
									int num48 = num43 - num46;
									int num49 = num47 * num47 + num48 * num48;
									if (num49 < minDistSq)
									{
										minDistSq = num49;
										nearestIndex = links[i];
									}
								}
							}
							num = 4;
							// With every neighbour used, nearestIndex stays int.MaxValue, so the
							// indexing below throws and the catch resets the character.
							if (nearestIndex == int.MaxValue)
							{
								text = text + "out room err" + "\n";
								if (AppData.DEBUG_INFO)
								{
									Log.Info("out room err", null);
								}
								text = text + "room name=" + AppData.roomName[room3.roomNameIndex_] + "\n";
								if (AppData.DEBUG_INFO)
								{
									Log.Info("room name=" + AppData.roomName[room3.roomNameIndex_], null);
								}
								for (int num50 = 0; num50 < this.rootHistory_.Length; num50++)
								{
									if (AppData.DEBUG_INFO)
									{
										Log.Info(string.Concat(new object[]
										{
											num50,
											":history=",
											(this.rootHistory_[num50] == 0) ? "yes" : "no"
										}), null);
									}
									string text2 = text;
									text = string.Concat(new object[]
									{
										text2,
										num50,
										":history=",
										(this.rootHistory_[num50] == 0) ? "yes" : "no",
										"\n"
									});
								}
								string text3 = text;
								text = string.Concat(new object[]
								{
									text3,
									"goal x=",
									this.walkGoalPos_.x,
									"y=",
									this.walkGoalPos_.y,
									"\n"
								});
								if (AppData.DEBUG_INFO)
								{
									Log.Info(string.Concat(new object[]
									{
										"goal x=",
										this.walkGoalPos_.x,
										"y=",
										this.walkGoalPos_.y
									}), null);
								}
							}
							Vector2D vector2D13 = AppData.roomWalkPos[room3.roomType_][nearestIndex];
							int x2 = vector2D13.x + room3.pos_.x;
							int y2 = vector2D13.y + room3.pos_.y;
							this.rootNextPos_ = new Vector2D(x2, y2);
							this.moveOldArray_ = nearestIndex;
							this.rootHistory_[nearestIndex] = 0;
							num = 5;
							// The new point is approached at once at half speed. Already being
							// there ends the one-pass loop.
							if (this.Move(this.rootNextPos_, true, this.MOVE_DEF_SPEED / 2, false, true))
							{
								if (AppData.DEBUG_INFO)
								{
									Log.Info("no move goal", null);
								}
								passes = 0;
							}
							num = 6;
						}
					}
				}
				if (this.moveScrNum_ == 3)
				{
					Vector2D footPos3 = this.GetFootPos();
					int dx = this.walkGoalPos_.x - footPos3.x;
					int dy = this.walkGoalPos_.y - footPos3.y;
					int goalDist = CanvasEx.Sqrt(this.gc_, dx * dx + dy * dy);
					int viewScale = 10;
					if (this.walkTargetType_ == 1)
					{
						viewScale = 13;
					}
					num = 1;
					// Inside the radius the character heads for the goal itself at half speed. A
					// human target (walkTargetType_ 1) stops 15 pixels short and is not snapped
					// onto it.
					if (goalDist <= this.viewArea_ * viewScale / 10)
					{
						num = 2;
						if (this.Move(this.walkGoalPos_, true, this.MOVE_DEF_SPEED / 2, this.walkTargetType_ == 1, true))
						{
							// Arrival at once, with arriveGoalWait_ 0, settles immediately. After
							// walking in, the wait counts 2 through 6 and settles on the sixth,
							// five calls later.
							if (this.arriveGoalWait_ == 0 || (this.arriveGoalWait_ += 1) > 5)
							{
								this.arriveGoalWait_ = 0;
								// Settling fixes the drawn position at the object, takes the
								// arrival pose and frees every walk point for the next trip.
								this.drawPos_.Copy(this.drawTmpPos_);
								this.ChangeAnimeState(this.nextAnimState);
								if (this.rootHistory_ != null)
								{
									for (int num55 = 0; num55 < this.rootHistory_.Length; num55++)
									{
										this.rootHistory_[num55] = 1;
									}
								}
								this.moveScrNum_ = 0;
							}
						}
						else
						{
							this.arriveGoalWait_ = 1;
						}
						num = 3;
					}
					else
					{
						num = 4;
						// Outside the radius the route goes on point by point, as in phase 2, but
						// always toward rootGoalPos_.
						for (int passes = 1, pass = 0; pass < passes; pass++)
						{
							if (this.Move(this.rootNextPos_, true, this.MOVE_DEF_SPEED, false, true))
							{
								footPos3 = this.GetFootPos();
								Vector2D footRoomPos = this.ap_.GetRoomArrayPos(footPos3.x, footPos3.y);
								Room room4 = this.ap_.GetRoom(footRoomPos.x, footRoomPos.y);
								num = 5;
								int minDist = int.MaxValue;
								int nearestIndex = int.MaxValue;
								int[] links = AppData.roomWalkPosIndex[room4.roomType_][this.moveOldArray_];
								int num59 = this.ap_.TransormTopViewX(this.rootGoalPos_.x, this.rootGoalPos_.y);
								int num60 = this.ap_.TransormTopViewY(this.rootGoalPos_.x, this.rootGoalPos_.y);
								num = 6;
								for (int i = 1; i < links.Length; i++)
								{
									if (this.rootHistory_[links[i]] == 1)
									{
										Vector2D vector2D14 = AppData.roomWalkPos[room4.roomType_][links[i]];
										int num62 = this.ap_.TransormTopViewX(vector2D14.x + room4.pos_.x, vector2D14.y + room4.pos_.y);
										int num63 = this.ap_.TransormTopViewY(vector2D14.x + room4.pos_.x, vector2D14.y + room4.pos_.y);
										int num64 = num59 - num62;
										int num65 = num60 - num63;
										int num66 = CanvasEx.Sqrt(this.gc_, num64 * num64 + num65 * num65);
										if (num66 < minDist)
										{
											minDist = num66;
											nearestIndex = links[i];
										}
									}
								}
								num = 7;
								if (nearestIndex == int.MaxValue)
								{
									if (AppData.DEBUG_INFO)
									{
										Log.Info("goal room err", null);
									}
									text += "goal room err" + "\n";
									if (AppData.DEBUG_INFO)
									{
										Log.Info("room name=" + AppData.roomName[room4.roomNameIndex_], null);
									}
									text = text + "room name=" + AppData.roomName[room4.roomNameIndex_] + "\n";
									for (int num67 = 0; num67 < this.rootHistory_.Length; num67++)
									{
										if (AppData.DEBUG_INFO)
										{
											Log.Info(string.Concat(new object[]
											{
												num67,
												":history=",
												(this.rootHistory_[num67] == 0) ? "yes" : "no"
											}), null);
										}
										string text2 = text;
										text = string.Concat(new object[]
										{
											text2,
											num67,
											":history=",
											(this.rootHistory_[num67] == 0) ? "yes" : "no",
											"\n"
										});
									}
									string text3 = text;
									text = string.Concat(new object[]
									{
										text3,
										"goal x=",
										this.walkGoalPos_.x,
										"y=",
										this.walkGoalPos_.y,
										"\n"
									});
									if (AppData.DEBUG_INFO)
									{
										Log.Info(string.Concat(new object[]
										{
											"goal x=",
											this.walkGoalPos_.x,
											"y=",
											this.walkGoalPos_.y
										}), null);
									}
								}
								Vector2D vector2D15 = AppData.roomWalkPos[room4.roomType_][nearestIndex];
								int x3 = vector2D15.x + room4.pos_.x;
								int y3 = vector2D15.y + room4.pos_.y;
								this.rootNextPos_ = new Vector2D(x3, y3);
								this.moveOldArray_ = nearestIndex;
								this.rootHistory_[nearestIndex] = 0;
								num = 8;
								if (this.Move(this.rootNextPos_, true, this.MOVE_DEF_SPEED / 2, false, true))
								{
									Log.Info("no move goal 2 ", null);
									passes = 0;
								}
								num = 9;
							}
						}
					}
				}
				// Once idle, walkTargetType_ returns to 0 so the next walk uses the normal radius.
				if (this.moveScrNum_ == 0)
				{
					this.walkTargetType_ = 0;
					return false;
				}
			}
			catch (System.Exception t)
			{
				this.errCount_++;
				Log.Info(string.Concat(new object[]
				{
					"err state=",
					this.moveScrNum_,
					":",
					num
				}), null);
				string text2 = text;
				text = string.Concat(new object[]
				{
					text2,
					"err state=",
					this.moveScrNum_,
					":",
					num,
					"\n"
				});
				// Resetting places the character at the entrance and hides it, so a broken route
				// ends with a reappearance.
				this.MoveStateInit();
				text2 = text;
				text = text2 + "human type=" + this.defType_ + "\n";
				if (this.errCount_ < 4)
				{
					if (AppData.DEBUG_INFO)
					{
						Log.Info("human walk err" + text, null);
					}
					if (AppData.DEBUG_INFO)
					{
						Log.Info("human walk err確認用" + text, null);
					}
				}
				Log.Info(t);
				return true;
			}
			return true;
		}

		/// <summary>
		/// Resets program and walk state, hides the character (actionState 4, moveWait_ 10) and
		/// stands it still. It then places it at walk point 0 of walk table 1, offset by 3 pixels,
		/// in the last room of type 1, 19 or 21. pos_ is set so that the feet land there, and
		/// moveWait_ is shortened to 5 when such a room exists.
		/// </summary>
		public void MoveStateInit()
		{
			this.StateInit();
			this.moveScrNum_ = 0;
			this.moveWait_ = 10;
			this.actionState = 4;
			this.animState_ = 0;
			for (int i = 0; i < this.ap_.room_.Length; i++)
			{
				for (int j = 0; j < this.ap_.room_[i].Length; j++)
				{
					if (this.ap_.room_[i][j] != null && (this.ap_.room_[i][j].roomType_ == 1 || this.ap_.room_[i][j].roomType_ == 19 || this.ap_.room_[i][j].roomType_ == 21))
					{
						Room room = this.ap_.room_[i][j];
						Vector2D walkPos = AppData.roomWalkPos[1][0];
						int footX = walkPos.x + room.pos_.x + 3;
						int footY = walkPos.y + room.pos_.y + 3;
						this.pos_.x = footX - 12;
						this.pos_.y = footY - 27;
						this.pos_.Mul(4096);
						this.moveWait_ = 5;
					}
				}
			}
		}

		/// <summary>
		/// Takes one step toward next, measured from the feet, and sets the walk pose. pos_ changes
		/// only when addSpeed is true. Returns true when next is already within one step, in which
		/// case addSpeed snaps the feet onto it unless nearHuman is set.
		/// </summary>
		private bool Move(Vector2D next, bool mode, int speed, bool nearHuman, bool addSpeed)
		{
			int footX = this.pos_.x / 4096 + 12;
			int footY = this.pos_.y / 4096 + 27;
			int dx = next.x - footX;
			int dy = next.y - footY;
			int distance = CanvasEx.Sqrt(this.gc_, dx * dx + dy * dy);
			int moveSpeed = speed;
			this.moveStartWait_--;
			// The first calls after planning run at 60 percent: speed 4 gives 4 * 6 / 10 = 2.
			if (this.moveStartWait_ < 0)
			{
				this.moveStartWait_ = 0;
			}
			else
			{
				moveSpeed = moveSpeed * 6 / 10;
			}
			int stopMargin = 0;
			if (nearHuman)
			{
				stopMargin = 15;
			}
			// The step happens only while the distance is at least speed plus the 15-pixel margin
			// for human targets, so those walks end 15 pixels away.
			if (moveSpeed + stopMargin <= distance)
			{
				int stepX = moveSpeed * 4096;
				int stepY = moveSpeed * 4096 / 2;
				// The step along the line to next is speed * 11 scaled by the speed class, in
				// tenths of a pixel. At speed 4, class 2 gives 55. With dx 30, dy 40 and a
				// distance of 50 the step is 33 and 44 tenths, stored as 13516 and 18022 in fixed
				// point.
				if (mode)
				{
					int toNextX = next.x - footX;
					int toNextY = next.y - footY;
					distance = CanvasEx.Sqrt(this.gc_, toNextX * toNextX + toNextY * toNextY);
					moveSpeed *= 11;
					if (this.speedType_ == 0)
					{
						moveSpeed = moveSpeed * 10 / 10;
					}
					if (this.speedType_ == 1)
					{
						moveSpeed = moveSpeed * 12 / 10;
					}
					if (this.speedType_ == 2)
					{
						moveSpeed = moveSpeed * 125 / 100;
					}
					stepX = toNextX * moveSpeed / distance * 4096 / 10;
					stepY = toNextY * moveSpeed / distance * 4096 / 10;
				}
				else
				{
					// The axis form moves a full speed step in x and half in y, each signed toward
					// next.
					stepX = moveSpeed * 4096;
					stepY = moveSpeed / 2 * 4096;
					if (dx < 0)
					{
						stepX = -stepX;
					}
					if (dy < 0)
					{
						stepY = -stepY;
					}
				}
				if (addSpeed)
				{
					this.speed_.SetPos(stepX, stepY);
					this.pos_.x += stepX;
					this.pos_.y += stepY;
				}
				bool movingRight = false;
				bool movingDown = false;
				if (0 < dx)
				{
					movingRight = true;
				}
				if (0 < dy)
				{
					movingDown = true;
				}
				// The pose follows the sign of the offset: right-down 1, right-up 5, left-down 3,
				// and left-up 7. A zero offset counts as left or up.
				int state = 0;
				if (movingRight && movingDown)
				{
					state = 1;
				}
				else if (movingRight && !movingDown)
				{
					state = 5;
				}
				else if (!movingRight && movingDown)
				{
					state = 3;
				}
				else if (!movingRight && !movingDown)
				{
					state = 7;
				}
				// reset false keeps the frame index, so the walk cycle continues smoothly when the
				// direction changes.
				this.ChangeAnimeState(state, false);
			}
			else if (addSpeed)
			{
				if (!nearHuman)
				{
					this.pos_.x = (next.x - 12) * 4096;
					this.pos_.y = (next.y - 27) * 4096;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the world position of the walk point nearest (px, py) in the room containing it.
		/// It makes that point the current one and rebuilds rootHistory_ for the room, with only
		/// the start marked used. The room must exist, otherwise the lookup throws.
		/// </summary>
		private Vector2D GetNearPoint(int px, int py)
		{
			Vector2D roomArrayPos = this.ap_.GetRoomArrayPos(px, py);
			Room room = this.ap_.GetRoom(roomArrayPos.x, roomArrayPos.y);
			int minDistSq = int.MaxValue;
			int nearestIndex = int.MaxValue;
			for (int i = 0; i < AppData.roomWalkPos[room.roomType_].Length; i++)
			{
				Vector2D vector2D = AppData.roomWalkPos[room.roomType_][i];
				int dx = vector2D.x + room.pos_.x - px;
				int dy = vector2D.y + room.pos_.y - py;
				int distSq = dx * dx + dy * dy;
				if (distSq < minDistSq)
				{
					minDistSq = distSq;
					nearestIndex = i;
				}
			}
			Vector2D vector2D2 = AppData.roomWalkPos[room.roomType_][nearestIndex];
			int x = vector2D2.x + room.pos_.x;
			int y = vector2D2.y + room.pos_.y;
			this.moveOldArray_ = nearestIndex;
			this.rootHistory_ = new int[AppData.roomWalkPos[room.roomType_].Length];
			for (int j = 0; j < this.rootHistory_.Length; j++)
			{
				this.rootHistory_[j] = 1;
			}
			this.rootHistory_[nearestIndex] = 0;
			return new Vector2D(x, y);
		}

		/// <summary>
		/// Feet in pixels, at half the body width and the full body height below pos_. The shared
		/// buffer is overwritten by every call on any Human.
		/// </summary>
		public Vector2D GetFootPos()
		{
			Human.footPos_.x = this.pos_.x / 4096 + 12;
			Human.footPos_.y = this.pos_.y / 4096 + 27;
			return Human.footPos_;
		}

		/// <summary>
		/// Sets the goal to the first object of defType objType in the last room whose attribute is
		/// roomType; attribute 7 also counts for roomType 2 and 3. The walk starts even if no
		/// object matches, keeping the old goal. No matching room makes room null, and the object
		/// loop throws.
		/// </summary>
		public Room SetWalkPoint(int roomType, int objType)
		{
			Room room = null;
			for (int i = 0; i < this.ap_.room_.Length; i++)
			{
				for (int j = 0; j < this.ap_.room_[i].Length; j++)
				{
					if (this.ap_.room_[i][j] == null)
					{
						continue;
					}
					int attribute_ = (int)this.ap_.room_[i][j].attribute_;
					if (attribute_ == roomType || (attribute_ == 7 && (roomType == 2 || roomType == 3)))
					{
						room = this.ap_.room_[i][j];
					}
				}
			}
			for (int k = 0; k < room.obj_.Length; k++)
			{
				if ((int)room.obj_[k].defType == objType)
				{
					this.walkGoalPos_ = new Vector2D(room.obj_[k].humanPos_);
					this.SetNextAnime(room.obj_[k], false);
					break;
				}
			}
			this.moveScrNum_ = 1;
			return room;
		}

		/// <summary>
		/// Starts a fresh walk to obj with every walk point usable again.
		/// </summary>
		public void MoveStart(RoomObject obj)
		{
			this.walkGoalPos_ = new Vector2D(obj.humanPos_);
			this.SetNextAnime(obj, false);
			if (this.rootHistory_ != null)
			{
				for (int i = 0; i < this.rootHistory_.Length; i++)
				{
					this.rootHistory_[i] = 1;
				}
			}
			this.moveScrNum_ = 1;
		}

		private void ChangeAnimeState(int state)
		{
			this.ChangeAnimeState(state, true);
		}

		/// <summary>
		/// Does nothing when the state is unchanged, so a repeated call keeps the frame.
		/// int.MinValue turns a walk state into its standing state. reset false keeps the frame
		/// index across the change.
		/// </summary>
		private void ChangeAnimeState(int state, bool reset)
		{
			if (this.animState_ != state || state == int.MinValue)
			{
				if (state == int.MinValue)
				{
					if (this.animState_ == 1)
					{
						state = 0;
					}
					if (this.animState_ == 3)
					{
						state = 2;
					}
					if (this.animState_ == 5)
					{
						state = 4;
					}
					if (this.animState_ == 7)
					{
						state = 6;
					}
				}
				this.animState_ = state;
				if (reset)
				{
					this.animCount.Reset();
				}
			}
		}

		/// <summary>
		/// Default balloon: shown at once for 20 frames.
		/// </summary>
		public void SetBalloon(int type)
		{
			this.SetBalloon(type, 20, 0);
		}

		public void SetBalloon(int type, int life, int wait)
		{
			// Negative types are ignored, which covers -1 from lotPointComment and the -99 marker.
			if (type < 0)
			{
				return;
			}
			this.balloonType_ = type;
			this.balloonLife_ = life;
			this.balloonWait_ = wait;
		}

		/// <summary>
		/// Returns a random entry of the object's touchWord list.
		/// </summary>
		private int GetBalloonType(int defType, int objType)
		{
			int[] array = new int[1];
			if (defType == 3)
			{
				array = new int[]
				{
					50,
					31
				};
			}
			array = this.ap_.objData_[defType][objType].touchWord;
			return array[CanvasEx.GetRandInt(this.gc_, array.Length)];
		}

		/// <summary>
		/// The assistant's help sequence. Mode 1 walks to the player's desk and, once in range,
		/// hands over and moves to mode 3. Mode 3 sends every assistant back to its own desk in
		/// mode 4. Mode 4 returns true so that ProCreate runs the assistant's work.
		/// </summary>
		private bool AssistantCreatePro()
		{
			if (this.assiMode_ == 0)
			{
				return false;
			}
			if (this.assiMode_ == 1)
			{
				Room room = this.ap_.GetRoom(3);
				RoomObject playerDesk = null;
				// The player's desk is the last defType 0 object in room 3.
				for (int i = 0; i < room.obj_.Length; i++)
				{
					if (room.obj_[i].defType == 0)
					{
						playerDesk = room.obj_[i];
					}
				}
				Vector2D footPos = this.GetFootPos();
				int dx = playerDesk.pos_.x + RoomObject.humanDef[playerDesk.defType][0].x - footPos.x;
				int dy = playerDesk.pos_.y + RoomObject.humanDef[playerDesk.defType][0].y - footPos.y;
				int distance = CanvasEx.Sqrt(this.gc_, dx * dx + dy * dy);
				int rangeTenths = 15;
				// In range means within 1.5 times viewArea_, 30 pixels at the default. The
				// assistant holds pose 13 there, with drawPos_ set so that the pose's body offset
				// lines up with pos_.
				if (distance <= this.viewArea_ * rangeTenths / 10)
				{
					MySprite mySprite = Human.animList[13][0][0];
					this.drawPos_.x = this.pos_.x / 4096 - mySprite.x;
					this.drawPos_.y = this.pos_.y / 4096 - mySprite.y;
					this.assiCatchWait_--;
					this.ChangeAnimeState(13, false);
					// After 11 calls in range the player gets balloon 1, the desk gets its paper
					// flag, and commonStep_ 0 makes ProCreate walk this assistant back to the
					// desk.
					if (this.assiCatchWait_ < 0)
					{
						this.ap_.GetPlayerHuman().SetBalloon(1);
						playerDesk.writingOnDeskFlag_ = 1;
						this.assiCatchWait_ = 10;
						this.assiMode_ = 3;
						this.commonStep_ = 0;
						return false;
					}
				}
				else
				{
					// Out of range, the goal is the desk's human offset from humanDef, and arrival
					// ends in the standing pose that matches the walk direction.
					this.walkGoalPos_ = new Vector2D(playerDesk.humanPos_);
					this.walkGoalPos_.x = playerDesk.pos_.x + RoomObject.humanDef[playerDesk.defType][0].x;
					this.walkGoalPos_.y = playerDesk.pos_.y + RoomObject.humanDef[playerDesk.defType][0].y;
					this.nextAnimState = int.MinValue;
					this.drawTmpPos_.x = this.pos_.x / 4096;
					this.drawTmpPos_.y = this.pos_.y / 4096;
					this.moveScrNum_ = 1;
				}
			}
			else
			{
				if (this.assiMode_ == 3)
				{
					// Every assistant, this one included, switches to mode 4 and heads for its
					// desk together.
					for (int j = 0; j < this.ap_.human_.Size(); j++)
					{
						Human human = (Human)this.ap_.human_.ElementAt(j);
						if (human.GetDefType() == 1)
						{
							human.SetBalloon(36);
							human.assiMode_ = 4;
							human.ScrGoDesk(true);
						}
					}
					this.assiMode_ = 4;
				}
				else
				{
					if (this.assiMode_ == 4)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Walks to the enabled door nearest the feet, with every walk point usable again. Like the
		/// sleep program, this needs at least one enabled door to exist.
		/// </summary>
		public void GoNearDoor()
		{
			Vector vector = this.ap_.GetRoomAllObj();
			RoomObject nearestDoor = null;
			int footX = this.pos_.x / 4096 + 12;
			int footY = this.pos_.y / 4096 + 27;
			int nearestDistSq = int.MaxValue;
			for (int i = 0; i < vector.Size(); i++)
			{
				RoomObject roomObj = (RoomObject)vector.ElementAt(i);
				if (roomObj.defType == 5 && roomObj.doorEnableFlag_ == 0)
				{
					int dx = roomObj.humanPos_.x - footX;
					int dy = roomObj.humanPos_.y - footY;
					int distSq = dx * dx + dy * dy;
					if (distSq < nearestDistSq)
					{
						nearestDistSq = distSq;
						nearestDoor = roomObj;
					}
				}
			}
			this.SetNextAnime(nearestDoor, false);
			this.walkGoalPos_ = new Vector2D(nearestDoor.humanPos_);
			if (this.rootHistory_ != null)
			{
				for (int j = 0; j < this.rootHistory_.Length; j++)
				{
					this.rootHistory_[j] = 1;
				}
			}
			this.moveScrNum_ = 1;
		}

		/// <summary>
		/// Writes the state in a fixed order that Load reads back field by field, so the two must
		/// change together. sleepDown_, restDown_, the position ring and the error counters are not
		/// written.
		/// </summary>
		public void Save(DataOutputStream @out)
		{
			MyConnection.WriteInt(@out, this.animState_);
			MyConnection.WriteInt(@out, this.nextAnimState);
			this.animCount.Save(@out);
			this.sleepAnimCount.Save(@out);
			MyConnection.WriteString(@out, this.name_);
			this.pos_.Save(@out);
			this.Apos_.Save(@out);
			this.speed_.Save(@out);
			MyConnection.WriteInt(@out, this.actionState);
			MyConnection.WriteInt(@out, this.nextActionState);
			MyConnection.WriteInt(@out, this.bodyID_);
			MyConnection.WriteInt(@out, this.headID_);
			MyConnection.WriteInt(@out, this.defType_);
			MyConnection.WriteInt(@out, this.gender_);
			MyConnection.WriteInt(@out, this.assistantID_);
			MyConnection.WriteInt(@out, this.arrayID_);
			this.drawTmpPos_.Save(@out);
			this.drawPos_.Save(@out);
			this.walkGoalPos_.Save(@out);
			(this.rootGoalPos_ ?? new Vector2D()).Save(@out);
			this.rootNextPos_.Save(@out);
			MyConnection.WriteInt(@out, this.moveOldArray_);
			MyConnection.WriteInt(@out, this.moveWait_);
			// A null history becomes a one-element array and stays on this instance; GetNearPoint
			// rebuilds it before the routes use it.
			if (this.rootHistory_ == null)
			{
				this.rootHistory_ = new int[1];
			}
			MyConnection.WriteIntArray(@out, this.rootHistory_);
			MyConnection.WriteInt(@out, this.headAngleCount_);
			MyConnection.WriteInt(@out, this.headAngle);
			MyConnection.WriteInt(@out, this.walkTargetType_);
			this.watchObjRoomPos_.Save(@out);
			MyConnection.WriteInt(@out, this.watchObjIndex_);
			MyConnection.WriteInt(@out, this.balloonType_);
			MyConnection.WriteInt(@out, this.balloonLife_);
			MyConnection.WriteIntDoubleArray(@out, this.watchItemTime_);
			MyConnection.WriteInt(@out, this.assiGoingWorkFlag_);
			MyConnection.WriteInt(@out, this.assiAddDoorCount_);
			MyConnection.WriteInt(@out, this.assiMode_);
			MyConnection.WriteInt(@out, this.assiCatchWait_);
			MyConnection.WriteInt(@out, this.moveScrNum_);
			MyConnection.WriteInt(@out, this.moveTime_);
			MyConnection.WriteInt(@out, this.restModeDeskWaitTime_);
			MyConnection.WriteInt(@out, this.restModeSomeMoveTime_);
			MyConnection.WriteInt(@out, this.restModeReturnDesk_);
			MyConnection.WriteInt(@out, this.restModeBalloon_);
			MyConnection.WriteInt(@out, this.proExeNum_);
			MyConnection.WriteInt(@out, this.commonStep_);
			MyConnection.WriteInt(@out, this.deskWatchCount_);
			MyConnection.WriteIntArray(@out, this.comicAddParamTmp_);
			// Marker 1 means no popup and 0 means one follows, which Load checks before reading
			// the popup data.
			if (this.comicAddParamObj_ == null)
			{
				MyConnection.WriteInt(@out, 1);
			}
			else
			{
				MyConnection.WriteInt(@out, 0);
				this.comicAddParamObj_.SaveParamUp(@out);
			}
			MyConnection.WriteInt(@out, this.speedType_);
			MyConnection.WriteInt(@out, this.balloonWait_);
			MyConnection.WriteInt(@out, this.assiCreateWait_);
		}

		/// <summary>
		/// Reads the fields in exactly the order Save writes them, creating fresh vectors rather
		/// than reusing the existing ones.
		/// </summary>
		public void Load(DataInputStream @in)
		{
			this.animState_ = MyConnection.ReadInt(@in);
			this.nextAnimState = MyConnection.ReadInt(@in);
			this.animCount = Counter.Load(@in);
			this.sleepAnimCount = Counter.Load(@in);
			this.name_ = MyConnection.ReadString(@in);
			this.pos_ = new Vector2D();
			this.pos_.Load(@in);
			this.Apos_ = new Vector2D();
			this.Apos_.Load(@in);
			this.speed_ = new Vector2D();
			this.speed_.Load(@in);
			this.actionState = MyConnection.ReadInt(@in);
			this.nextActionState = MyConnection.ReadInt(@in);
			this.bodyID_ = MyConnection.ReadInt(@in);
			this.headID_ = MyConnection.ReadInt(@in);
			this.defType_ = MyConnection.ReadInt(@in);
			this.gender_ = MyConnection.ReadInt(@in);
			this.assistantID_ = MyConnection.ReadInt(@in);
			this.arrayID_ = MyConnection.ReadInt(@in);
			this.drawTmpPos_ = new Vector2D();
			this.drawTmpPos_.Load(@in);
			this.drawPos_ = new Vector2D();
			this.drawPos_.Load(@in);
			this.walkGoalPos_ = new Vector2D();
			this.walkGoalPos_.Load(@in);
			this.rootGoalPos_ = new Vector2D();
			this.rootGoalPos_.Load(@in);
			this.rootNextPos_ = new Vector2D();
			this.rootNextPos_.Load(@in);
			this.moveOldArray_ = MyConnection.ReadInt(@in);
			this.moveWait_ = MyConnection.ReadInt(@in);
			this.rootHistory_ = MyConnection.ReadIntArray(@in);
			this.headAngleCount_ = MyConnection.ReadInt(@in);
			this.headAngle = MyConnection.ReadInt(@in);
			this.walkTargetType_ = MyConnection.ReadInt(@in);
			this.watchObjRoomPos_ = new Vector2D();
			this.watchObjRoomPos_.Load(@in);
			this.watchObjIndex_ = MyConnection.ReadInt(@in);
			this.balloonType_ = MyConnection.ReadInt(@in);
			this.balloonLife_ = MyConnection.ReadInt(@in);
			this.watchItemTime_ = MyConnection.ReadIntDoubleArray(@in);
			this.assiGoingWorkFlag_ = MyConnection.ReadInt(@in);
			this.assiAddDoorCount_ = MyConnection.ReadInt(@in);
			this.assiMode_ = MyConnection.ReadInt(@in);
			this.assiCatchWait_ = MyConnection.ReadInt(@in);
			this.moveScrNum_ = MyConnection.ReadInt(@in);
			this.moveTime_ = MyConnection.ReadInt(@in);
			this.restModeDeskWaitTime_ = MyConnection.ReadInt(@in);
			this.restModeSomeMoveTime_ = MyConnection.ReadInt(@in);
			this.restModeReturnDesk_ = MyConnection.ReadInt(@in);
			this.restModeBalloon_ = MyConnection.ReadInt(@in);
			this.proExeNum_ = MyConnection.ReadInt(@in);
			this.commonStep_ = MyConnection.ReadInt(@in);
			this.deskWatchCount_ = MyConnection.ReadInt(@in);
			this.comicAddParamTmp_ = MyConnection.ReadIntArray(@in);
			int num = MyConnection.ReadInt(@in);
			if (num == 0)
			{
				this.comicAddParamObj_ = ObjectBase.LoadParamUp(@in);
			}
			else
			{
				this.comicAddParamObj_ = null;
			}
			this.speedType_ = MyConnection.ReadInt(@in);
			this.balloonWait_ = MyConnection.ReadInt(@in);
			this.assiCreateWait_ = MyConnection.ReadInt(@in);
		}

		/// <summary>
		/// Returns y adjusted for the EX heads 37 to 39, which need their own offsets in standing,
		/// sitting, drawing and grip poses; any other id returns y unchanged. For id 38 in walk
		/// state 5 the head moves down 11 + 1 = 12.
		/// </summary>
		public static int GetExHumanHead(int id, int state, int frame, int y)
		{
			if (id == 37 || id == 39 || id == 38)
			{
				if (id == 37 && state == 19)
				{
					y += 4;
				}
				// Walk states 4 to 7 add one more pixel than 0 to 3 for every EX head.
				if (state == 0 || state == 1 || state == 2 || state == 3 || state == 4 || state == 5 || state == 6 || state == 7)
				{
					if (id == 38)
					{
						y += 11;
						if (state == 4 || state == 5 || state == 6 || state == 7)
						{
							y++;
						}
					}
					if (id == 39)
					{
						y += 8;
						if (state == 4 || state == 5 || state == 6 || state == 7)
						{
							y++;
						}
					}
					if (id == 37)
					{
						y += 11;
						if (state == 4 || state == 5 || state == 6 || state == 7)
						{
							y++;
						}
					}
				}
				// In drawing states the offset also depends on the frame. For id 38 in state 20,
				// frame 1 gives 4 - 3 = 1 pixel.
				if (state == 8 || state == 9 || state == 10 || state == 11 || state == 20)
				{
					if (id == 38)
					{
						if (state == 8)
						{
							y += 5;
						}
						if (state == 9 || state == 20)
						{
							if (frame == 0 || frame == 1)
							{
								y += 4;
							}
							if (frame == 2 || frame == 4 || frame == 6)
							{
								y += 3;
							}
							if (frame == 3 || frame == 5 || frame == 7)
							{
								y += 2;
							}
						}
						if (state == 20)
						{
							if (frame == 0)
							{
								y += -1;
							}
							if (frame == 1)
							{
								y += -3;
							}
						}
						if (state == 10 || state == 11)
						{
							y += 2;
						}
					}
					if (id == 39)
					{
						if (state == 8)
						{
							y += 2;
						}
						if (state == 9)
						{
							if (frame == 0 || frame == 1)
							{
								y++;
							}
							if (frame == 2 || frame == 4 || frame == 6)
							{
								y += -1;
							}
							if (frame == 3 || frame == 5 || frame == 7)
							{
								y += -1;
							}
						}
						if (state == 20)
						{
							if (frame == 1)
							{
								y += -2;
							}
						}
						if (state == 10)
						{
							y += 2;
						}
						if (state == 11)
						{
							y++;
						}
					}
					if (id == 37)
					{
						if (state == 8)
						{
							y += 6;
						}
						if (state == 9 || state == 20)
						{
							if (frame == 0 || frame == 1)
							{
								y += 4;
							}
							if (frame == 2 || frame == 4 || frame == 6)
							{
								y += 2;
							}
							if (frame == 3 || frame == 5 || frame == 7)
							{
								y += 2;
							}
						}
						if (state == 20)
						{
							if (frame == 0)
							{
								y += -1;
							}
							if (frame == 1)
							{
								y += -3;
							}
						}
						if (state == 10)
						{
							y += 6;
						}
						if (state == 11)
						{
							y += 5;
						}
					}
				}
				if (state == 13 || state == 15 || state == 17 || state == 18)
				{
					if (id == 38)
					{
						if (state == 13)
						{
							y += 11;
						}
						if (state == 15)
						{
							y += 12;
						}
						if (state == 17)
						{
							y += 11;
						}
						if (state == 18)
						{
							y += 12;
						}
					}
					if (id == 39)
					{
						if (state == 13)
						{
							y += 8;
						}
						if (state == 15)
						{
							y += 9;
						}
						if (state == 17)
						{
							y += 8;
						}
						if (state == 18)
						{
							y += 9;
						}
					}
					if (id == 37)
					{
						if (state == 13)
						{
							y += 11;
						}
						if (state == 15)
						{
							y += 12;
						}
						if (state == 17)
						{
							y += 11;
						}
						if (state == 18)
						{
							y += 12;
						}
					}
				}
			}
			return y;
		}

		/// <summary>
		/// Draws a frame with the head and body scaled by scale percent through pushed matrices.
		/// The head scales about its bottom centre and is lowered 10 pixels; the body scales about
		/// its top centre. Each matrix is popped right after its part, so parts do not affect each
		/// other.
		/// </summary>
		public static void DrawHumanScaled(Graphics g, int x, int y, int body, int head, int anim, int frame, int scale = 100)
		{
			AppData instance = AppData.GetInstance();
			Matrix matrix = null;
			for (int i = 0; i < Human.animList[anim][frame].Length; i++)
			{
				MySprite[] array = Human.animList[anim][frame];
				for (int j = 0; j < array.Length; j++)
				{
					int num = x;
					int num2 = y;
					int num3 = body;
					ImageManager imageManager = null;
					if (array[j].imageID == 0)
					{
						num3 = head;
						imageManager = instance.headImg_;
						if (scale != 100)
						{
							matrix = new Matrix();
							num2 += 10;
							matrix.SetScale((float)scale / 100f, (float)scale / 100f, (float)(array[j].w / 2), (float)array[j].h);
							g.PushMatrix(matrix);
						}
						num2 = Human.GetExHumanHead(num3, anim, frame, num2);
					}
					if (array[j].imageID == 1)
					{
						num3 = body;
						imageManager = instance.bodyImg_;
						if (scale != 100)
						{
							// In walk state 3 a scaled body is also moved 3 pixels left.
							if (anim == 3)
							{
								num -= 3;
							}
							matrix = new Matrix();
							matrix.SetScale((float)scale / 100f, (float)scale / 100f, (float)(array[j].w / 2), 0f);
							g.PushMatrix(matrix);
						}
					}
					GraphicsEx.DrawImageEx(g, imageManager.GetImg(num3), array[j], num, num2);
					if (matrix != null)
					{
						g.PopMatrix();
						matrix = null;
					}
				}
			}
		}

		/// <summary>
		/// Forces the sleep program on the next ForwardClockProcess until sleep time clears it.
		/// </summary>
		public void SetSleepDown(bool val)
		{
			this.sleepDown_ = val;
		}

		public bool GetSleepDown()
		{
			return this.sleepDown_;
		}

		public void SetRestDown(bool val)
		{
			this.restDown_ = val;
		}

		public bool GetRestDown()
		{
			return this.restDown_;
		}

		/// <summary>
		/// Picks a comment balloon for a gain of the given type (3 to 6). point is first reduced to
		/// hundreds. On a coin flip it either takes one of five general comments for the type or
		/// draws from the size-based comments the gain has reached. Returns -1 when the type is
		/// unknown or no size threshold is met.
		/// </summary>
		public int lotPointComment(int type, int point)
		{
			int num = -1;
			point /= 100;
			int num2 = AppData.Random(2);
			if (num2 == 0)
			{
				int[] array = new int[0];
				if (type == 3)
				{
					array = new int[]
					{
						100,
						101,
						102,
						103,
						104
					};
				}
				else if (type == 4)
				{
					array = new int[]
					{
						115,
						116,
						117,
						118,
						119
					};
				}
				else if (type == 5)
				{
					array = new int[]
					{
						130,
						131,
						132,
						133,
						134
					};
				}
				else if (type == 6)
				{
					array = new int[]
					{
						145,
						146,
						147,
						148,
						149
					};
				}
				if (array.Length > 0)
				{
					num = array[AppData.Random(array.Length)];
				}
			}
			else
			{
				// Each threshold from 1 to 500 adds one candidate, and only the last three (the
				// highest reached) are kept. A point of 12 for type 3 collects 105 to 110 and
				// keeps 108, 109 and 110.
				Vector<int> vector = new Vector<int>();
				if (type == 3)
				{
					if (point >= 1)
					{
						vector.AddElement(105);
					}
					if (point >= 1)
					{
						vector.AddElement(106);
					}
					if (point >= 3)
					{
						vector.AddElement(107);
					}
					if (point >= 5)
					{
						vector.AddElement(108);
					}
					if (point >= 8)
					{
						vector.AddElement(109);
					}
					if (point >= 10)
					{
						vector.AddElement(110);
					}
					if (point >= 25)
					{
						vector.AddElement(111);
					}
					if (point >= 50)
					{
						vector.AddElement(112);
					}
					if (point >= 100)
					{
						vector.AddElement(113);
					}
					if (point >= 500)
					{
						vector.AddElement(114);
					}
				}
				if (type == 4)
				{
					if (point >= 1)
					{
						vector.AddElement(120);
					}
					if (point >= 1)
					{
						vector.AddElement(121);
					}
					if (point >= 3)
					{
						vector.AddElement(122);
					}
					if (point >= 5)
					{
						vector.AddElement(123);
					}
					if (point >= 8)
					{
						vector.AddElement(124);
					}
					if (point >= 10)
					{
						vector.AddElement(125);
					}
					if (point >= 25)
					{
						vector.AddElement(126);
					}
					if (point >= 50)
					{
						vector.AddElement(127);
					}
					if (point >= 100)
					{
						vector.AddElement(128);
					}
					if (point >= 500)
					{
						vector.AddElement(129);
					}
				}
				if (type == 5)
				{
					if (point >= 1)
					{
						vector.AddElement(135);
					}
					if (point >= 1)
					{
						vector.AddElement(136);
					}
					if (point >= 3)
					{
						vector.AddElement(137);
					}
					if (point >= 5)
					{
						vector.AddElement(138);
					}
					if (point >= 8)
					{
						vector.AddElement(139);
					}
					if (point >= 10)
					{
						vector.AddElement(140);
					}
					if (point >= 25)
					{
						vector.AddElement(141);
					}
					if (point >= 50)
					{
						vector.AddElement(142);
					}
					if (point >= 100)
					{
						vector.AddElement(143);
					}
					if (point >= 500)
					{
						vector.AddElement(144);
					}
				}
				if (type == 6)
				{
					if (point >= 1)
					{
						vector.AddElement(150);
					}
					if (point >= 1)
					{
						vector.AddElement(151);
					}
					if (point >= 3)
					{
						vector.AddElement(152);
					}
					if (point >= 5)
					{
						vector.AddElement(153);
					}
					if (point >= 8)
					{
						vector.AddElement(154);
					}
					if (point >= 10)
					{
						vector.AddElement(155);
					}
					if (point >= 25)
					{
						vector.AddElement(156);
					}
					if (point >= 50)
					{
						vector.AddElement(157);
					}
					if (point >= 100)
					{
						vector.AddElement(158);
					}
					if (point >= 500)
					{
						vector.AddElement(159);
					}
				}
				if (vector.Size() == 0)
				{
					return num;
				}
				while (vector.Size() > 3)
				{
					vector.RemoveElementAt(0);
				}
				int num3 = 0;
				int result = -1;
				int[][] array2 = new int[vector.Size()][];
				for (int i = 0; i < array2.Length; i++)
				{
					array2[i] = new int[2];
					array2[i][0] = vector.ElementAt(i);
					// Weights are 80, 160 and 240 by position, so larger gains lean toward the
					// later candidates.
					int num4 = (i + 1) * 10 * 8;
					array2[i][1] = num4;
					num3 += num4;
				}
				// Each candidate is tested against the weight still left and the total then
				// shrinks. With three candidates that is 80 of 480, then 160 of 400, then 240 of
				// 240, so the last one is certain when reached.
				for (int j = 0; j < array2.Length; j++)
				{
					int num5 = array2[j][1];
					int num6 = AppData.Random(num3 * 100);
					if (num5 * 100 > num6)
					{
						result = array2[j][0];
						break;
					}
					num3 -= array2[j][1];
				}
				num = result;
			}
			return num;
		}

		/// <summary>
		/// Keeps the default identity-based hash.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
