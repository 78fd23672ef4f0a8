using main;
using resource;

namespace script
{
	/// <summary>
	/// A plan (element of AppData.planData_) whose script works on a comic at its milestones: it
	/// raises one comic parameter, more at higher proficiency (Player.planLv_), which rises with use.
	/// </summary>
	public class PlanData
	{
		private static readonly string[] name_ = { "无", "精细作画", "埋下伏笔", "塑造角色", "独特演出", "大场面", "剧情反转", "新角色登场" };
		/// <summary>Comic parameter each plan raises (-1 none) and by how much (×100).</summary>
		private static readonly int[] param_ = { -1, 0, 1, 2, 3, 0, 1, 2 };
		private static readonly int[] point_ = { 0, 300, 300, 300, 300, 500, 500, 500 };
		/// <summary>Uses per proficiency level.</summary>
		public const int LV_UP_USE = 4;
		public const int LV_MAX = 5;

		public int ID;
		public string name = string.Empty;
		public int param;
		public int point;

		public static PlanData[] CreateList()
		{
			PlanData[] list = new PlanData[name_.Length];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = new PlanData { ID = i, name = name_[i], param = param_[i], point = point_[i] };
			}
			return list;
		}

		/// <summary>Adds the plan's gain to the comic; every LV_UP_USE uses raise its proficiency (reported).</summary>
		public void ExeScript(Comic comic)
		{
			if (param < 0)
			{
				return;
			}
			Player p = AppData.GetInstance().player;
			comic.param_[param] += point * (10 + p.planLv_[ID] * 2) / 10;
			AppData.GetInstance().popUpMessasge.AddElement(EventWindow.CreatePopUpMessage(-1, p.headID_, p.bodyID_, "计划「" + name + "」\n发挥了效果！"));
			if (p.planLv_[ID] < LV_MAX && ++p.planUseNum_[ID] >= LV_UP_USE)
			{
				p.planUseNum_[ID] = 0;
				p.planLv_[ID]++;
				AppData.GetInstance().subEvent.AddElement(EventWindow.CreateGeneralReport(-1, 3, new[] { ID }));
			}
		}
	}
}
