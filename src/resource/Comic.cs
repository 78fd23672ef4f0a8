using System;
using java.util;
using kairo.unity.ui;
using main;
using mySystem.ui;

namespace resource
{
	/// <summary>
	/// One comic the player made: a one-shot, a contest entry or a serial (one object for all its
	/// chapters), with its setting, parameters, progress and publication state.
	/// </summary>
	public class Comic
	{
		public string name_ = string.Empty;
		/// <summary>Unique id; the key of AppData.GetComic and Player.serialIndex_.</summary>
		public int createID_;
		/// <summary>1 drawing, 2 contest entry, 4 stock, 9 one-shot handed in, 10 accepted, 11 rejected,
		/// 12 serial running, 13 serial cancelled, 14 serial finished, 15..18 contest results, 19 contest entry, 20 one-shot done.</summary>
		public int comicState_;
		public int publisherIndex_;
		public int contributeJudgeDay_;
		/// <summary>Days until the one-shot result.</summary>
		public int readOneWait_;
		/// <summary>[0] setting, [1] theme, [2] stage, [3] knowledge invested.</summary>
		public int[] setting_ = new int[4];
		/// <summary>Parameters ×100: drawing, story, character, individuality, popularity.</summary>
		public int[] param_ = new int[SoftConstants.PARAM_NUM];
		/// <summary>Star grades -1..4: [0] overall, [1..4] per parameter.</summary>
		public int[] gradePoint_ = new int[SoftConstants.PARAM_NUM];
		public int createNowPeriod_;
		public int createEndPeriod_ = 8;
		/// <summary>0 creation complete, 1 still being drawn.</summary>
		public int createEndFlag_ = 1;
		/// <summary>Collected rate in percent; completion needs 100.</summary>
		public int coledRate_;
		/// <summary>Per milestone (30/50/70/90%): 1 = plan script still to run.</summary>
		public int[] planExeHistory_ = { 1, 1, 1, 1 };
		/// <summary>Plan ids (AppData.planData_) for the four milestones.</summary>
		public int[] planHistory_ = new int[4];
		public int planStep_;
		/// <summary>Chapter of a serial being drawn; the chapters before it are received (0 = none yet).</summary>
		public int serialNum_;
		/// <summary>2 = the chapter being drawn is the final one.</summary>
		public int serialState_;
		/// <summary>Issues skipped.</summary>
		public int restCount_;
		/// <summary>Knowledge effect (knowEffect_ index, 0 the plain one; int.MinValue none) of each started chapter, latest last.</summary>
		public int[] knowEffectHistory_ = { int.MinValue, int.MinValue, int.MinValue, int.MinValue };
		/// <summary>Reader ranking, one int[] { rank } per received chapter.</summary>
		public Vector rankHistory = new Vector();
		/// <summary>Total sales of the collected volumes.</summary>
		public long comicSaleAllNum_;

		/// <summary>
		/// One drawing hour's parameter gain (×100), added to param_ and returned for the pop-up: one
		/// random parameter, from the player's skill for it, the levels of the setting, theme and
		/// stage and the knowledge put in, ×(5+combi)/5. coledRate_ follows the progress; once it is
		/// 100 nothing is left to collect (null).
		/// </summary>
		public int[] ColComicParam(int combi)
		{
			if (100 <= coledRate_)
			{
				return null;
			}
			AppData ap = AppData.GetInstance();
			int n = AppData.Random(4);
			int lv = ap.comTheme_[setting_[1]].Lv + ap.comStage_[setting_[2]].Lv + ap.comSetting_[ap.player.myRoad_].settingLv[setting_[0]];
			int max = 100 + 20 * (ap.player.skillState[n + 2] + lv) + 10 * setting_[3];
			int[] gain = new int[4];
			gain[n] = CanvasEx.GetRand(Canvas.GetInstance(), max / 2, max) * (5 + combi) / 5;
			param_[n] += gain[n];
			coledRate_ = Math.Min(100, createNowPeriod_ * 100 / createEndPeriod_);
			return gain;
		}

		/// <summary>Clears the collected rate when the comic (or chapter) is finished.</summary>
		public void ParamMoveReset()
		{
			coledRate_ = 0;
		}
	}
}
