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
		public static string[] fanLisrStr;
		/// <summary>Fan gain in percent, [confidence][one-shot result type 0..2].</summary>
		public static int[][] readOneAddFanRate;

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

		/// <summary>This publisher's score for the comic.</summary>
		public int ColComicPoint(Comic com, bool flag)
		{
			throw new NotImplementedException();
		}

		/// <summary>Judges a score: [0] grade 1..4 (1 = rejected), [1] fee (万円).</summary>
		public int[] GetPointJudgment(int mode, int point, Comic com)
		{
			throw new NotImplementedException();
		}
	}
}
