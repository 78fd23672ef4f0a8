using java.util;
using main;

namespace script
{
	/// <summary>
	/// Rewards of one road at one comic-artist rank (element of AppData.rankData_).
	/// </summary>
	public class RankData
	{
		/// <summary>Experience (Player.stateList[13]) needed for each comic-artist rank.</summary>
		public static readonly int[] rankExp_ = { 0, 30, 100, 300 };

		/// <summary>Road of this entry.</summary>
		public int mode_;
		/// <summary>Lowest Player.comicRank_ that earns it.</summary>
		public int rank_;
		/// <summary>[category - 2] → indices: 2 settings, 3 themes, 4 stages.</summary>
		public int[][] list_;

		/// <summary>Appends this entry's rewards of a category (2, 3 or 4) that the player has not yet got.</summary>
		public void GetList(Vector list, int category)
		{
			int[] locked = GetLock(AppData.GetInstance().player, category - 2);
			foreach (int i in list_[category - 2])
			{
				bool have = false;
				for (int j = 0; j < list.Size(); j++)
				{
					have |= (int)list.ElementAt(j) == i;
				}
				if (locked[i] == 1 && !have)
				{
					list.AddElement(i);
				}
			}
		}

		/// <summary>The player's lock flags (1 locked) of target 0 settings, 1 themes, 2 stages.</summary>
		public static int[] GetLock(Player p, int target)
		{
			return target == 0 ? p.comicSetting_ : target == 1 ? p.comicTheme_ : p.comicStage_;
		}

		/// <summary>The comic-artist rank that the experience gives.</summary>
		public static int GetRank(int exp)
		{
			int rank = 0;
			while (rank + 1 < rankExp_.Length && rankExp_[rank + 1] <= exp)
			{
				rank++;
			}
			return rank;
		}

		/// <summary>ランク報酬の表: per road, what each rank opens (settings, themes, stages) beyond a new game's.</summary>
		public static RankData[] CreateTable()
		{
			int[][][] reward = {
				new int[][] { new int[] { 2 }, new int[] { 3 }, new int[] { 3 } },
				new int[][] { new int[] { 3 }, new int[] { 4 }, new int[] { 4 } },
				new int[][] { new int[0], new int[] { 5 }, new int[] { 5 } },
			};
			RankData[] table = new RankData[SoftConstants.ROAD_NUM * reward.Length];
			for (int i = 0; i < table.Length; i++)
			{
				table[i] = new RankData { mode_ = i / reward.Length, rank_ = i % reward.Length, list_ = reward[i % reward.Length] };
			}
			return table;
		}
	}
}
