using System;
using System.Collections.Generic;
using java.util;
using main;
using objects;
using resource;

namespace script
{
	/// <summary>
	/// An assistant (element of AppData.assiData_; ID equals its index), and the rules of the hired
	/// ones: hire, dismiss, desks in the assistants' room, the start of their work, pay and growth.
	/// </summary>
	public class AssistantData
	{
		public int ID;
		public string name = string.Empty;
		public string introduce = string.Empty;
		public int headID;
		public int bodyID;
		public int gender;
		/// <summary>Monthly pay (万円).</summary>
		public int pay_;
		/// <summary>planData_ index of the plan the assistant brings; 0 = none.</summary>
		public int havePlan_;
		/// <summary>[0] speed 0..150, [1] output ≥ 1.</summary>
		public int[] param_ = new int[2];
		public int[] maxParam = new int[2];
		/// <summary>Experience (player stateList[13]) from which the assistant can be found.</summary>
		public int openExp_;

		/// <summary>Growth each month: speed, output.</summary>
		private static readonly int[] GROW_STEP = { 10, 2 };

		/// <summary>The assistants: name, head, body, gender, pay, plan, speed, output, max speed, max output, experience to find, introduction.</summary>
		public static AssistantData[] CreateTable()
		{
			object[][] row = {
				new object[] { "山田太郎", 10, 10, 0, 10, 0, 30, 4, 90, 12, 0, "刚出道的新人。干劲十足。" },
				new object[] { "佐藤花子", 11, 11, 1, 15, 3, 60, 3, 120, 8, 0, "手很快的细心画师。" },
				new object[] { "铃木一郎", 12, 12, 0, 25, 0, 45, 8, 105, 20, 40, "擅长画背景的老手。" },
				new object[] { "高桥美咲", 13, 13, 1, 30, 5, 75, 6, 135, 16, 100, "曾在大杂志工作过。" },
				new object[] { "田中健", 14, 14, 0, 45, 0, 90, 10, 150, 25, 200, "业界有名的快手。" },
				new object[] { "渡边由美", 15, 15, 1, 60, 7, 100, 14, 150, 30, 400, "传说中的助手。" },
			};
			AssistantData[] table = new AssistantData[row.Length];
			for (int i = 0; i < row.Length; i++)
			{
				object[] r = row[i];
				table[i] = new AssistantData {
					ID = i, name = (string)r[0], headID = (int)r[1], bodyID = (int)r[2], gender = (int)r[3],
					pay_ = (int)r[4], havePlan_ = (int)r[5], param_ = new int[] { (int)r[6], (int)r[7] },
					maxParam = new int[] { (int)r[8], (int)r[9] }, openExp_ = (int)r[10], introduce = (string)r[11] };
			}
			return table;
		}

		/// <summary>The hired assistant's character, or null.</summary>
		public static Human GetHuman(int id)
		{
			Vector list = AppData.GetInstance().human_;
			for (int i = 0; i < list.Size(); i++)
			{
				Human h = (Human)list.ElementAt(i);
				if (h.GetDefType() == 1 && h.assistantID_ == id)
				{
					return h;
				}
			}
			return null;
		}

		/// <summary>Ids for the pages: mode 0 found and not hired, mode 1 hired.</summary>
		public static int[] List(int mode)
		{
			AppData ap = AppData.GetInstance();
			List<int> ids = new List<int>();
			for (int i = 0; i < ap.assiData_.Length; i++)
			{
				if (mode == 1 ? GetHuman(i) != null : ap.player.openAssi_[i] == 0 && GetHuman(i) == null)
				{
					ids.Add(i);
				}
			}
			return ids.ToArray();
		}

		/// <summary>Assistants the player's experience now reaches: opened, their ids returned.</summary>
		public static int[] FindNew()
		{
			AppData ap = AppData.GetInstance();
			List<int> ids = new List<int>();
			for (int i = 0; i < ap.assiData_.Length; i++)
			{
				if (ap.player.openAssi_[i] != 0 && ap.assiData_[i].openExp_ <= ap.player.stateList[13])
				{
					ap.player.openAssi_[i] = 0;
					ids.Add(i);
				}
			}
			return ids.ToArray();
		}

		/// <summary>Hires the assistant: the first month's pay, a character who comes to the studio,
		/// a desk, the plan they bring. Returns why it cannot be done, or null.</summary>
		public static string Hire(int id)
		{
			AppData ap = AppData.GetInstance();
			AssistantData ad = ap.assiData_[id];
			if (ap.player.haveMoney < ad.pay_)
			{
				return "钱不够。";
			}
			if (FreeDesk() == null)
			{
				return "助手的房间里\n没有空的桌子了。";
			}
			ap.player.haveMoney -= ad.pay_;
			Human h = new Human();
			h.AssistantInit(ad);
			h.arrayID_ = ap.human_.Size();
			ap.human_.AddElement(h);
			RegistDesk();
			if (ad.havePlan_ != 0)
			{
				ap.player.openPlan_[ad.havePlan_] = 0;
			}
			return null;
		}

		/// <summary>Dismisses the assistant: the character leaves and the desk is freed.</summary>
		public static void Dismiss(int id)
		{
			AppData ap = AppData.GetInstance();
			Human h = GetHuman(id);
			h.StateInit();
			ap.human_.RemoveElement(h);
			for (int i = 0; i < ap.human_.Size(); i++)
			{
				((Human)ap.human_.ElementAt(i)).arrayID_ = i;
			}
			Vector all = ap.GetRoomAllObj();
			for (int i = 0; i < all.Size(); i++)
			{
				RoomObject o = (RoomObject)all.ElementAt(i);
				if (o.deskRegistNum_ == id)
				{
					o.deskRegistNum_ = int.MinValue;
					o.writingPaperCount_ = int.MinValue;
				}
			}
		}

		/// <summary>The first desk of an assistants' room (attribute 4) that nobody owns, or null.</summary>
		private static RoomObject FreeDesk()
		{
			foreach (Room[] col in AppData.GetInstance().room_)
			{
				foreach (Room r in col)
				{
					if (r.attribute_ != 4)
					{
						continue;
					}
					foreach (RoomObject o in r.obj_)
					{
						if (o.defType == 0 && o.deskRegistNum_ == int.MinValue)
						{
							return o;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gives each hired assistant without one a free desk of the assistants' room and the chair
		/// after it (deskRegistNum_ = the assistant's ID); a new house has none registered.
		/// </summary>
		public static void RegistDesk()
		{
			AppData ap = AppData.GetInstance();
			Vector all = ap.GetRoomAllObj();
			foreach (int id in List(1))
			{
				bool has = false;
				for (int i = 0; i < all.Size(); i++)
				{
					RoomObject o = (RoomObject)all.ElementAt(i);
					has |= o.defType == 0 && o.deskRegistNum_ == id;
				}
				RoomObject desk = has ? null : FreeDesk();
				if (desk == null)
				{
					continue;
				}
				desk.deskRegistNum_ = id;
				Room r = ap.GetRoom(desk.roomPos_.x, desk.roomPos_.y);
				if (desk.arrayID_ + 1 < r.obj_.Length && r.obj_[desk.arrayID_ + 1].defType == 3)
				{
					r.obj_[desk.arrayID_ + 1].deskRegistNum_ = id;
				}
			}
		}

		/// <summary>
		/// Each clock step: desks for the hired, the start of their work while the player draws;
		/// each new day the newly found assistants; on the first of a month their pay and growth.
		/// </summary>
		public static void ClockProcess()
		{
			AppData ap = AppData.GetInstance();
			Player p = ap.player;
			RegistDesk();
			StartWork();
			if (p.GetForwardDay() == 0)
			{
				return;
			}
			int[] found = FindNew();
			if (found.Length > 0)
			{
				ap.subEvent.AddElement(EventWindow.CreateAssistant(-1, 3, found));
			}
			int[] hired = List(1);
			if (p.stateList[4] != 1 || hired.Length == 0)
			{
				return;
			}
			int pay = 0;
			List<int> grown = new List<int>();
			foreach (int id in hired)
			{
				AssistantData ad = ap.assiData_[id];
				pay += ad.pay_;
				bool up = false;
				for (int i = 0; i < ad.param_.Length; i++)
				{
					up |= ad.param_[i] < ad.maxParam[i];
					ad.param_[i] = Math.Min(ad.param_[i] + GROW_STEP[i], ad.maxParam[i]);
				}
				if (up)
				{
					grown.Add(id);
				}
			}
			p.haveMoney -= pay;
			ap.popUpMessasge.AddElement(EventWindow.CreatePopUpMessage(-1, int.MinValue, int.MinValue, "付给助手的月薪\n" + pay + "万円"));
			if (grown.Count > 0)
			{
				ap.subEvent.AddElement(EventWindow.CreateAssistant(-1, 2, grown.ToArray()));
			}
		}

		/// <summary>An assistant's finished popup adds its value (type 3..6: comic parameter 0..3) to
		/// the comic being drawn.</summary>
		public static void AddWork(Human h)
		{
			AppData ap = AppData.GetInstance();
			if (h.GetDefType() != 1 || ap.player.actionState[1] != 0)
			{
				return;
			}
			Comic com = ap.player.createType_ == 2 ? ap.GetComic(ap.player.serialIndex_) : (Comic)ap.comicList_.LastElement();
			com.param_[h.comicAddParamObj_.type_ - 3] += h.comicAddParamObj_.value_;
		}

		/// <summary>
		/// While the player draws, an assistant sitting at work takes over the manuscript left on
		/// the work-room desk (assiMode_ 1, then 3 and 4 in Human); once the work is taken over,
		/// others who sit down join it (4).
		/// </summary>
		private static void StartWork()
		{
			AppData ap = AppData.GetInstance();
			if (ap.player.actionState[1] != 0)
			{
				return;
			}
			int mode = 0;
			Vector list = ap.human_;
			for (int i = 0; i < list.Size(); i++)
			{
				mode = Math.Max(mode, ((Human)list.ElementAt(i)).assiMode_);
			}
			RoomObject desk = null;
			foreach (RoomObject o in ap.GetRoom(3).obj_)
			{
				desk = o.defType == 0 ? o : desk;
			}
			for (int i = 0; i < list.Size(); i++)
			{
				Human h = (Human)list.ElementAt(i);
				if (h.GetDefType() != 1 || h.assiMode_ != 0 || h.proExeNum_ != 2 || h.commonStep_ != 1 || h.moveScrNum_ != 0 || h.actionState == 4)
				{
					continue;
				}
				if (mode == 4)
				{
					h.assiMode_ = 4;
				}
				else if (mode == 0 && desk != null && desk.writingOnDeskFlag_ == 0)
				{
					h.assiMode_ = 1;
					mode = 1;
				}
			}
		}
	}
}
