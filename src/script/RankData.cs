using System;
using java.util;

namespace script
{
	/// <summary>
	/// Rewards of one road at one comic-artist rank (element of AppData.rankData_).
	/// </summary>
	public class RankData
	{
		/// <summary>Road of this entry.</summary>
		public int mode_;
		/// <summary>Lowest Player.comicRank_ that earns it.</summary>
		public int rank_;

		/// <summary>Appends this entry's rewards of a category (2, 3 or 4) to list.</summary>
		public void GetList(Vector list, int category)
		{
			throw new NotImplementedException();
		}
	}
}
