using System;
using kairo.unity.ui;
using main;
using mySystem.ui;
using resource;

namespace script
{
	/// <summary>
	/// A publisher (company, magazine and editor) of one road, with its judging and its relation
	/// to the player.
	/// </summary>
	public class Publisher
	{
		/// <summary>Names of the fan layers, indexed by fan-layer id.</summary>
		public static string[] fanLisrStr = { "少年", "青年", "成人", "少女", "女性", "儿童" };
		/// <summary>Fan gain in percent, [confidence][one-shot result type 0..2].</summary>
		public static int[][] readOneAddFanRate = {
			new int[] { 5, 3, 1 }, new int[] { 10, 6, 3 }, new int[] { 15, 9, 5 }, new int[] { 20, 12, 6 }, new int[] { 25, 15, 8 },
		};
		/// <summary>Prize money (contest modes 0/1) in payDef_ units, by grade 1..4.</summary>
		private static readonly int[] prizeRate_ = { 0, 2, 5, 10 };

		public int ID;
		public string name = string.Empty;
		public string magazineName = string.Empty;
		public string editorName_ = string.Empty;
		public int headID_;
		public int bodyID_;
		/// <summary>Base fee unit (万円).</summary>
		public int payDef_;
		public int maxSerialNum_;
		/// <summary>Release days; [0] is the contest judging day.</summary>
		public int[] releaseDate_ = new int[1];
		/// <summary>Relationship 0..4 (0 = contest entries only).</summary>
		public int confidence_;
		/// <summary>Days until the open request is due (0 = due).</summary>
		public int deadLine_;
		public int deadLinePlus_;
		public int visitWait_;
		public int addExpFirstFlag_ = 1;
		/// <summary>[0] contest grand prize, [1] honourable mention, [2] serial grand prize: 1 open, 0 obtained.</summary>
		public int[] getTrophyFlag_ = { 1, 1, 1 };
		/// <summary>[layer] → {fan-layer id, fan count}.</summary>
		public int[][] fanLayer_ = new int[0][];
		/// <summary>[0][0] one-shot fan gains granted so far.</summary>
		public int[][] fanAddCount_ = { new int[1] };
		/// <summary>0 refuse automatically, 1 decide manually.</summary>
		public int readOneAutoDenial_ = 1;
		public int serialAutoDenial_ = 1;
		public int noRequestModeFlag_;
		/// <summary>Serial award round: 0 open, 1 not nominated, 2 nominated.</summary>
		public int nominatFlag_;
		/// <summary>Award and nomination terms, {kind, value} rows (SerialEvent.TermAnalysis), and their texts.</summary>
		public int[][] winnigTerm_ = { new int[] { 0, 10 }, new int[] { 1, 3 }, new int[] { 2, 300000 } };
		public string[] winnigTermStr_ = { "连载10话以上", "读者排名3位以内", "单行本销量30万册以上" };
		public int[][] nominatTerm_ = { new int[] { 0, 5 }, new int[] { 1, 10 } };
		public string[] nominatTermStr_ = { "连载5话以上", "读者排名10位以内" };
		/// <summary>Print run of the magazine (万部).</summary>
		public int circulation_ = 30;

		/// <summary>The editor's name for talk windows.</summary>
		public string GetName()
		{
			return editorName_;
		}

		/// <summary>Draws the publisher's 58×58 picture.</summary>
		public void Draw(Graphics g, int x, int y)
		{
			GraphicsEx.DrawImageEx(g, AppData.GetInstance().companyImg_.GetImg(ID), x, y);
		}

		/// <summary>
		/// This publisher's score for the comic: the sum of its parameters (/100). Unless flag is set
		/// it also gives the comic its star grades against this magazine's bar.
		/// </summary>
		public int ColComicPoint(Comic com, bool flag)
		{
			int point = 0;
			foreach (int v in com.param_)
			{
				point += v / 100;
			}
			if (!flag)
			{
				com.gradePoint_[0] = Star(point, Bar());
				for (int i = 1; i < com.gradePoint_.Length; i++)
				{
					com.gradePoint_[i] = Star(com.param_[i - 1] / 100, Bar() / com.param_.Length);
				}
			}
			if (AppData.DEBUG_INFO)
			{
				AppData.debugComicStr_ = magazineName + " 得分=" + point + " 基准=" + Bar() + "\n";
			}
			return point;
		}

		/// <summary>
		/// Judges a score: [0] grade 1..4 (1 = rejected; 2 at the bar, 3 at 1.5 times, 4 at twice),
		/// [1] money (万円): a prize for the contest modes 0 (brought in person, counted 10% higher)
		/// and 1 (sent), a fee for the one-shot modes 2..4 (confidence 1..3), larger with trust.
		/// </summary>
		public int[] GetPointJudgment(int mode, int point, Comic com)
		{
			if (mode == 0)
			{
				point += point / 10;
			}
			int grade = Math.Max(Star(point, Bar()), 1);
			return new int[] { grade, payDef_ * (mode < 2 ? prizeRate_[grade - 1] : (grade - 1) * (mode - 1)) };
		}

		/// <summary>The score a comic needs to be taken (grade 2).</summary>
		private int Bar()
		{
			return payDef_ * 40;
		}

		/// <summary>Stars -1..4 of a value against a bar: 4 at twice, 3 at 1.5 times, 2 at the bar, 1 at half.</summary>
		private static int Star(int v, int bar)
		{
			return v >= bar * 2 ? 4 : v >= bar * 3 / 2 ? 3 : v >= bar ? 2 : v >= bar / 2 ? 1 : v > 0 ? 0 : -1;
		}

		/// <summary>
		/// 出版社の表: 8 publishers over the 3 roads ([road][index]; ID is the publisher's number over
		/// all roads, its trophies are slots ID*3 .. ID*3+2).
		/// </summary>
		public static Publisher[][] CreateTable()
		{
			string[][] str = {
				new string[] { "星海社", "周刊少年星海", "佐藤编辑" }, new string[] { "大河书房", "月刊大河", "铃木编辑" },
				new string[] { "青空出版", "青空周刊", "高桥编辑" }, new string[] { "花园社", "月刊花园", "田中编辑" },
				new string[] { "樱桃书店", "樱桃少女", "伊藤编辑" }, new string[] { "蝴蝶出版", "蝴蝶漫画", "渡边编辑" },
				new string[] { "笑门社", "周刊笑门", "山本编辑" }, new string[] { "团子书房", "团子漫画", "中村编辑" },
			};
			// {road, head, body, judge day, max chapters, fee unit, fan layer, fans, 2nd layer, fans}
			int[][] data = {
				new int[] { 0, 12, 12, 5, 30, 8, 0, 300, 1, 150 }, new int[] { 0, 37, 37, 10, 20, 5, 1, 200, 2, 100 },
				new int[] { 0, 14, 15, 3, 10, 3, 0, 150, 5, 100 }, new int[] { 1, 20, 21, 8, 30, 8, 3, 300, 4, 150 },
				new int[] { 1, 38, 38, 12, 20, 5, 4, 200, 3, 100 }, new int[] { 1, 22, 23, 4, 10, 3, 3, 150, 5, 100 },
				new int[] { 2, 39, 39, 6, 20, 6, 5, 250, 0, 150 }, new int[] { 2, 26, 27, 9, 10, 3, 0, 150, 1, 100 },
			};
			Publisher[][] table = { new Publisher[3], new Publisher[3], new Publisher[2] };
			int[] n = new int[table.Length];
			for (int id = 0; id < data.Length; id++)
			{
				int[] d = data[id];
				table[d[0]][n[d[0]]++] = new Publisher {
					ID = id, name = str[id][0], magazineName = str[id][1], editorName_ = str[id][2],
					headID_ = d[1], bodyID_ = d[2], releaseDate_ = new int[] { d[3] }, maxSerialNum_ = d[4], payDef_ = d[5],
					fanLayer_ = new int[][] { new int[] { d[6], d[7] }, new int[] { d[8], d[9] } },
				};
			}
			return table;
		}
	}
}
