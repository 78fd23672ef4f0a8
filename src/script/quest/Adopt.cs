namespace script.quest
{
	/// <summary>
	/// What a publisher's magazine looks for when it adopts a one-shot of one type.
	/// </summary>
	public class Adopt
	{
		public int companyID_;
		/// <summary>2, 3 or 4 (from confidence 1, 2, 3).</summary>
		public int type_;
		/// <summary>Fan-layer ids the magazine targets.</summary>
		public int[] fanLayer_ = new int[0];
		/// <summary>Reward categories 1..3, one drawn at random.</summary>
		public int[] bonusList_ = new int[0];

		/// <summary>
		/// 採用の表: one entry per publisher and type 2/3/4. A new contributor is judged for the
		/// magazine's main fan layer only; from type 4 both layers count. More trust, more kinds of reward.
		/// </summary>
		public static Adopt[] CreateTable(Publisher[][] pubs)
		{
			System.Collections.Generic.List<Adopt> list = new System.Collections.Generic.List<Adopt>();
			foreach (Publisher[] road in pubs)
			{
				foreach (Publisher p in road)
				{
					for (int type = 2; type <= 4; type++)
					{
						list.Add(new Adopt {
							companyID_ = p.ID, type_ = type,
							fanLayer_ = type < 4 ? new int[] { p.fanLayer_[0][0] } : new int[] { p.fanLayer_[0][0], p.fanLayer_[1][0] },
							bonusList_ = type == 2 ? new int[] { 1 } : type == 3 ? new int[] { 1, 3 } : new int[] { 1, 2, 3 },
						});
					}
				}
			}
			return list.ToArray();
		}
	}
}
