using main;

namespace script
{
	/// <summary>
	/// A trophy (element of AppData.trophyList_, slot = publisher ID*3 + prize) and when it was won.
	/// </summary>
	public class Trophy
	{
		/// <summary>Image in AppData.trophyImg_.</summary>
		public int imgID_;
		/// <summary>What winning it lets the player find: the plan (AppData.planData_, 3..7; a new game has 0..2) it opens.</summary>
		public int effectScr_;
		public int getYear_;
		public int getMonth_;
		public int getDate_;
		public int getCompany_;

		/// <summary>トロフィーの表: 3 per publisher (grand prize, honourable mention, final candidate).</summary>
		public static Trophy[] CreateTable()
		{
			Trophy[] table = new Trophy[SoftConstants.TROPHY_NUM];
			for (int i = 0; i < table.Length; i++)
			{
				table[i] = new Trophy { imgID_ = i, effectScr_ = 3 + i / 3 % (SoftConstants.PLAN_NUM - 3) };
			}
			return table;
		}
	}
}
