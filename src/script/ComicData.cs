namespace script
{
	/// <summary>
	/// A comic theme or stage (elements of AppData.comTheme_ and comStage_) and its level.
	/// </summary>
	public class ComicData
	{
		/// <summary>Theme×stage compatibility −2..2, [theme][stage].</summary>
		public static int[][] combiList;
		/// <summary>Finished comics needed for each theme/stage level.</summary>
		public static int[] LvUpTable;
		/// <summary>Finished comics needed for each setting level.</summary>
		public static int[] settingLvUpTable;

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
	}
}
