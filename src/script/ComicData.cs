using main;

namespace script
{
	/// <summary>
	/// A comic theme or stage (elements of AppData.comTheme_ and comStage_) and its level.
	/// </summary>
	public class ComicData
	{
		/// <summary>Theme×stage compatibility −2..2, [theme][stage].</summary>
		public static int[][] combiList = {
			new[] { 2, 0, -1, 0, -2, 1 },
			new[] { 1, 2, 0, -1, 0, -2 },
			new[] { -1, 0, 2, 1, -2, 0 },
			new[] { 0, -1, 1, 2, 0, -2 },
			new[] { -2, 1, 0, 0, 2, -1 },
			new[] { 0, -2, 1, -1, 1, 2 },
		};
		/// <summary>Finished comics needed for each theme/stage level.</summary>
		public static int[] LvUpTable = { 1, 2, 3, 5, 8 };
		/// <summary>Finished comics needed for each setting level.</summary>
		public static int[] settingLvUpTable = { 2, 4, 6, 10 };

		private static readonly string[] themeName_ = { "友情", "恋爱", "复仇", "成长", "梦想", "秘密" };
		private static readonly int[] themeVolume_ = { 20, 30, 60, 40, 45, 70 };
		/// <summary>Fan layers (Publisher.fanLisrStr) of each theme, then each stage.</summary>
		private static readonly int[] themeFan_ = { 0, 3, 1, 5, 0, 2 };
		private static readonly int[] stageFan_ = { 3, 4, 5, 0, 1, 2 };
		private static readonly string[] stageName_ = { "学校", "都市", "乡村", "异世界", "宇宙", "古代" };
		private static readonly int[] stageVolume_ = { 20, 30, 25, 55, 75, 60 };
		/// <summary>Settings (per road, [road] → bit i = setting i) each theme, then each stage, suits.</summary>
		private static readonly int[][] themeAffinity_ = {
			new[] { 0x3, 0x9, 0x1 }, new[] { 0x8, 0x3, 0x4 }, new[] { 0x5, 0x4, 0x2 },
			new[] { 0x1, 0x8, 0x1 }, new[] { 0xA, 0x1, 0x8 }, new[] { 0x2, 0x4, 0x2 },
		};
		private static readonly int[][] stageAffinity_ = {
			new[] { 0x8, 0x3, 0x1 }, new[] { 0x2, 0x1, 0x4 }, new[] { 0x8, 0x8, 0x1 },
			new[] { 0x4, 0x4, 0x2 }, new[] { 0x5, 0x4, 0x8 }, new[] { 0x3, 0x8, 0x2 },
		};

		public string name = string.Empty;
		/// <summary>Fan-layer id it appeals to.</summary>
		public int goodFan_;
		/// <summary>Size (light below 50).</summary>
		public int volume;
		/// <summary>[road][setting] &gt; 0 when it suits that setting.</summary>
		public int[][] affinity;
		public int Lv;
		/// <summary>Comics finished with it since the last level-up.</summary>
		public int createNum;

		/// <summary>A new game's themes (stage false) or stages.</summary>
		public static ComicData[] CreateList(bool stage)
		{
			string[] name = stage ? stageName_ : themeName_;
			ComicData[] list = new ComicData[name.Length];
			for (int i = 0; i < list.Length; i++)
			{
				int[] bits = (stage ? stageAffinity_ : themeAffinity_)[i];
				list[i] = new ComicData { name = name[i], volume = (stage ? stageVolume_ : themeVolume_)[i], goodFan_ = (stage ? stageFan_ : themeFan_)[i] };
				list[i].affinity = new int[SoftConstants.ROAD_NUM][];
				for (int r = 0; r < bits.Length; r++)
				{
					list[i].affinity[r] = new int[SoftConstants.SETTING_NUM];
					for (int s = 0; s < SoftConstants.SETTING_NUM; s++)
					{
						list[i].affinity[r][s] = bits[r] >> s & 1;
					}
				}
			}
			return list;
		}
	}
}
