using main;

namespace script
{
	/// <summary>
	/// The comic settings (genres) of one road and their levels (element of AppData.comSetting_).
	/// </summary>
	public class ComicSetting
	{
		private static readonly string[][] name_ = {
			new[] { "热血", "推理", "冒险", "感人" },
			new[] { "纯爱", "校园", "奇幻", "友谊" },
			new[] { "日常", "荒诞", "吐槽", "恶搞" },
		};

		public string[] settingName = new string[SoftConstants.SETTING_NUM];
		public int[] settingLv = new int[SoftConstants.SETTING_NUM];
		public int[] settingCreateNum = new int[SoftConstants.SETTING_NUM];

		/// <summary>A new game's settings, one per road.</summary>
		public static ComicSetting[] CreateList()
		{
			ComicSetting[] list = new ComicSetting[name_.Length];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = new ComicSetting { settingName = name_[i] };
			}
			return list;
		}
	}
}
