using System;
using java.util;
using resource;
using script;

namespace main
{
	/// <summary>
	/// The player's saved state: the clock, money, stats, unlock flags, the current request and
	/// serial, and the creation progress.
	/// </summary>
	public class Player
	{
		/// <summary>Skill names; [1] and [2] are also the assistants' two abilities.</summary>
		public static readonly string[] skillStrList = { "画风", "速度", "作画", "故事", "角色", "个性" };

		/// <summary>Frames per clock step and minutes per step.</summary>
		public const int CLOCK_FRAME = 2;
		public const int CLOCK_MINUTE = 1;
		/// <summary>Sleep lasts from SLEEP_HOUR until WAKE_HOUR; the working day starts at WAKE_HOUR.</summary>
		public const int SLEEP_HOUR = 23;
		public const int WAKE_HOUR = 8;
		/// <summary>Assistants and visitors go home from this hour.</summary>
		public const int RETURN_HOUR = 22;

		public string familyName_ = string.Empty;
		public string firstName_ = string.Empty;
		public int headID_;
		public int bodyID_;
		public int myRoad_;
		public int comicRank_;
		public long haveMoney;
		public int physicalPoint_;
		public int playerFan_;

		/// <summary>[2] year, [3] month, [4] day, [5] hour, [6] minute, [8] cute, [9] work rhythm 0..3,
		/// [11] house layout, [13] experience, [14] knowledge stock (the next comic takes it), [19] fan count,
		/// [20] knowledge capacity.</summary>
		public int[] stateList = new int[SoftConstants.STATE_NUM];
		/// <summary>[1] 0 creating / 1 resting, [2] 0 away, [3] 0 in hospital.</summary>
		public int[] actionState = { 0, 1, 1, 1 };
		/// <summary>Base parameters ([0] stamina stat) and the equipment bonus added by UpdateEquip.</summary>
		public int[] param_ = new int[SoftConstants.PARAM_NUM];
		public int[] equipParam_ = new int[SoftConstants.PARAM_NUM];
		public int[] skillState = new int[SoftConstants.SKILL_NUM];
		public int[] comicMaxParam_ = new int[SoftConstants.PARAM_NUM];

		// Unlock flags: 0 = open / unlocked.
		public int[] comicSetting_ = Filled(SoftConstants.SETTING_NUM, 1);
		public int[] comicTheme_ = Filled(SoftConstants.THEME_NUM, 1);
		public int[] comicStage_ = Filled(SoftConstants.STAGE_NUM, 1);
		public int[] openCompany_ = Filled(SoftConstants.PUBLISHER_NUM, 1);
		public int[] openTrophy_ = Filled(SoftConstants.TROPHY_NUM, 1);
		public int[] openGoOut_ = Filled(SoftConstants.GO_OUT_NUM, 1);
		public int[] openPlan_ = Filled(SoftConstants.PLAN_NUM, 1);
		/// <summary>Proficiency of each plan and its uses since the last rise.</summary>
		public int[] planLv_ = new int[SoftConstants.PLAN_NUM];
		public int[] planUseNum_ = new int[SoftConstants.PLAN_NUM];
		public int[] openAssi_ = Filled(SoftConstants.ASSI_NUM, 1);
		/// <summary>Fixed events by id: 1 = already run.</summary>
		public int[] fixedEventFlag_ = new int[SoftConstants.FIXED_EVENT_NUM];
		/// <summary>Tasks: [i][0] progress counter.</summary>
		public int[][] problemList = Table(SoftConstants.PROBLEM_NUM, 2);
		/// <summary>[defType][objType] → {owned, stored, placed}.</summary>
		public int[][][] itemList;
		/// <summary>Completed watches per object kind, [defType][objType].</summary>
		public int[][] watchItemAllTime = Table(SoftConstants.OBJ_DEF_NUM, SoftConstants.OBJ_TYPE_NUM);

		/// <summary>Publisher index (in the current road) of the open request; int.MinValue = none.</summary>
		public int requestIndex_ = int.MinValue;
		/// <summary>Per publisher index: 0 none, 1 one-shot requested, 2 serial requested, 3 one-shot delivered.</summary>
		public int[] requestState_ = new int[SoftConstants.PUBLISHER_NUM];
		public Vector requestPlanList_ = new Vector();
		/// <summary>createID_ of the running serial; int.MinValue = none.</summary>
		public int serialIndex_ = int.MinValue;
		public int[] serialPlanHistory_ = new int[4];
		/// <summary>0 idle, 2 serial chapter in progress, 3 skip to the next chapter.</summary>
		public int createType_;
		public int createStep_;
		public int createAllNum_;
		/// <summary>[0] boost strength, [1] boosted hours left.</summary>
		public int[] createSpeedBoost_ = new int[2];
		public int[] settingFirstFlag_ = new int[SoftConstants.SETTING_NUM];
		/// <summary>Play-point breakdown of this game (the ranking score is its sum).</summary>
		public int[] netRank_ = new int[SoftConstants.PLAY_POINT_NUM];

		private int clockFrame_;
		private int forwardMinute_;
		private int forwardHour_;
		private int forwardDay_;

		public Player()
		{
			itemList = new int[SoftConstants.OBJ_DEF_NUM][][];
			for (int i = 0; i < itemList.Length; i++)
			{
				itemList[i] = Table(SoftConstants.OBJ_TYPE_NUM, 3);
			}
			familyName_ = "新田";
			firstName_ = "一郎";
			haveMoney = 50;
			Array.Fill(param_, 10);
			Array.Fill(skillState, 10, 1, SoftConstants.SKILL_NUM - 1);
			physicalPoint_ = param_[0] * 10;
			stateList[2] = 1;
			stateList[3] = 4;
			stateList[4] = 1;
			stateList[5] = WAKE_HOUR;
			stateList[19] = 1;
			stateList[20] = 1;
			// A new game opens two settings, three themes, three stages and the first plans.
			comicSetting_[0] = comicSetting_[1] = 0;
			comicTheme_[0] = comicTheme_[1] = comicTheme_[2] = 0;
			comicStage_[0] = comicStage_[1] = comicStage_[2] = 0;
			openPlan_[0] = openPlan_[1] = openPlan_[2] = 0;
		}

		private static int[] Filled(int n, int v)
		{
			int[] a = new int[n];
			Array.Fill(a, v);
			return a;
		}

		private static int[][] Table(int n, int m)
		{
			int[][] a = new int[n][];
			for (int i = 0; i < n; i++)
			{
				a[i] = new int[m];
			}
			return a;
		}

		public string GetFullName()
		{
			return familyName_ + firstName_;
		}

		/// <summary>Base parameters plus the equipment bonus; [0]*10 is the stamina maximum.</summary>
		public int[] GetTotalParam()
		{
			int[] total = new int[param_.Length];
			for (int i = 0; i < total.Length; i++)
			{
				total[i] = param_[i] + equipParam_[i];
			}
			return total;
		}

		/// <summary>
		/// Counts one frame; every CLOCK_FRAME frames the clock moves on CLOCK_MINUTE minutes.
		/// Returns true on the frames that made a clock step.
		/// </summary>
		public bool ClockProcess()
		{
			forwardMinute_ = 0;
			forwardHour_ = 0;
			forwardDay_ = 0;
			if (++clockFrame_ < CLOCK_FRAME)
			{
				return false;
			}
			clockFrame_ = 0;
			ForwardMinute(CLOCK_MINUTE);
			return true;
		}

		/// <summary>Moves the clock on, rolling hours, days, months and years.</summary>
		public void ForwardMinute(int minute)
		{
			forwardMinute_ += minute;
			stateList[6] += minute;
			while (stateList[6] >= 60)
			{
				stateList[6] -= 60;
				forwardHour_++;
				if (++stateList[5] < 24)
				{
					continue;
				}
				stateList[5] = 0;
				forwardDay_++;
				if (++stateList[4] <= DateTime.DaysInMonth(2001, stateList[3]))
				{
					continue;
				}
				stateList[4] = 1;
				if (++stateList[3] > 12)
				{
					stateList[3] = 1;
					stateList[2]++;
				}
			}
		}

		/// <summary>Minutes, hours and days the last clock step crossed (0 when none).</summary>
		public int GetForwardMinute()
		{
			return forwardMinute_;
		}

		public int GetForwardHour()
		{
			return forwardHour_;
		}

		public int GetForwardDay()
		{
			return forwardDay_;
		}

		public bool CheckSleepTime()
		{
			return stateList[5] >= SLEEP_HOUR || stateList[5] < WAKE_HOUR;
		}

		/// <summary>True during the first hour of the working day.</summary>
		public bool CheckMorning()
		{
			return stateList[5] == WAKE_HOUR;
		}

		/// <summary>Hours left until RETURN_HOUR; negative after it.</summary>
		public int GetReturnTime()
		{
			return RETURN_HOUR - stateList[5];
		}

		public bool CheckReturnTime()
		{
			return GetReturnTime() <= 0;
		}

		/// <summary>Progress points per drawing hour: the speed skill, raised by createSpeedBoost_[0]
		/// percent while boosted hours are left.</summary>
		public int GetCreateSpeed()
		{
			int speed = Math.Max(1, skillState[1]);
			if (0 < createSpeedBoost_[0] && 0 < createSpeedBoost_[1])
			{
				speed += speed * createSpeedBoost_[0] / 100;
			}
			return speed;
		}

		/// <summary>Recomputes equipParam_ from the placed furniture and equipment.</summary>
		public void UpdateEquip()
		{
			AppData ap = AppData.GetInstance();
			Array.Clear(equipParam_);
			Vector all = ap.GetRoomAllObj();
			for (int i = 0; i < all.Size(); i++)
			{
				objects.RoomObject o = (objects.RoomObject)all.ElementAt(i);
				int[] add = ap.objData_[o.defType][o.objType_].param;
				for (int k = 0; k < add.Length && k < equipParam_.Length; k++)
				{
					equipParam_[k] += add[k];
				}
			}
		}

		/// <summary>Queues the fan letters for a published comic (kind 0 = one-shot): 1, and 3 more per star of its grade.</summary>
		public void PublishFanLetter(int kind, Comic com, Publisher pub)
		{
			int n = 1 + Math.Max(com.gradePoint_[0], 0) * 3;
			AppData.GetInstance().popUpMessasge.AddElement(resource.EventWindow.CreatePopUpMessage(-1, headID_, bodyID_,
				pub.magazineName + "的读者\n寄来了" + n + "封粉丝信！"));
		}
	}
}
