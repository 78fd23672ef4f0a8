using java.util;
using main;
using resource;

namespace script
{
	/// <summary>
	/// A scripted event: the windows it shows in turn (the front one is active); also the serial
	/// award's terms and its round (nomination and announcement every two months).
	/// </summary>
	public class SerialEvent
	{
		public Vector scrWindow_ = new Vector();

		/// <summary>
		/// Whether the comic now meets every {kind, value} row of a publisher's award or nomination
		/// term: 0 chapters (serialNum_) ≥ value, 1 best reader rank ≤ value, 2 sales ≥ value,
		/// 3 player fans ≥ value.
		/// </summary>
		public static bool TermAnalysis(Vector events, int[][] term, string[] termStr, Comic com, Publisher pub)
		{
			foreach (int[] t in term)
			{
				bool ok = false;
				switch (t[0])
				{
					case 0: ok = t[1] <= com.serialNum_; break;
					case 1:
						for (int i = 0; i < com.rankHistory.Size(); i++)
						{
							ok |= ((int[])com.rankHistory.ElementAt(i))[0] <= t[1];
						}
						break;
					case 2: ok = t[1] <= com.comicSaleAllNum_; break;
					case 3: ok = t[1] <= AppData.GetInstance().player.playerFan_; break;
				}
				if (!ok)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 大奖 (the 15th at 11:00): in an odd month the running serial's publisher decides the
		/// nomination (nominatFlag_ 2 nominated, 1 not); in an even month it announces the award.
		/// </summary>
		public static void AwardCheck()
		{
			AppData ap = AppData.GetInstance();
			Player p = ap.player;
			if (p.serialIndex_ == int.MinValue)
			{
				return;
			}
			Comic com = ap.GetComic(p.serialIndex_);
			Publisher pub = ap.publishData_[p.myRoad_][p.requestIndex_];
			if (pub.getTrophyFlag_[2] != 1)
			{
				return;
			}
			if (p.stateList[3] % 2 == 1)
			{
				pub.nominatFlag_ = TermAnalysis(ap.subEvent, pub.nominatTerm_, pub.nominatTermStr_, com, pub) ? 2 : 1;
				if (pub.nominatFlag_ == 2)
				{
					ap.subEvent.AddElement(EventWindow.CreateWinning(-1, false, com, pub));
				}
				return;
			}
			if (pub.nominatFlag_ == 2 && TermAnalysis(ap.subEvent, pub.winnigTerm_, pub.winnigTermStr_, com, pub))
			{
				pub.getTrophyFlag_[2] = 0;
				ap.subEvent.AddElement(EventWindow.CreateWinning(-1, true, com, pub));
			}
			else if (pub.nominatFlag_ == 2)
			{
				ap.subEvent.AddElement(EventWindow.CreateEventWindow(-1, 1, "「" + com.name_ + "」\n没能获得大奖……", "\n", -1, -1));
			}
			pub.nominatFlag_ = 0;
		}
	}
}
