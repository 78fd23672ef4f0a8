/*
 * Makes comics from the call menu or with EventWindow.StartComic, runs them to completion, and
 * checks the theme levels and the popularity bonus. RunUntil steps one frame while the window
 * queue is empty. Otherwise it confirms the front window with BD, pressing BR first on the
 * writing-complete window. Finish starts a comic one period before its end and waits for state 4
 * with an empty queue.
 */
using System;
using main;
using mySystem.ui;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	public class ComicTests
	{
		private static AppData Ap
		{
			get { return AppData.GetInstance(); }
		}

		/// <summary>Runs the game, confirming each event window; the completion window keeps the comic in stock.</summary>
		private static void RunUntil(Func<bool> done)
		{
			// The loop is capped at 20000 iterations. done() is asserted afterwards, so a run that
			// never finishes fails.
			for (int i = 0; i < 20000 && !done(); i++)
			{
				if (Ap.subEvent.Size() == 0)
				{
					TestGame.Frames(1);
					continue;
				}
				if (((EventWindow)Ap.subEvent.FirstElement()).GetWindowType() == EventWindow.TYPE_WRITING_COMPLETE)
				{
					TestGame.Press(VPad.BR);
				}
				TestGame.Press(VPad.BD);
			}
			Assert.True(done());
		}

		/// <summary>A comic started in its last hour of drawing, run to completion and kept.</summary>
		private static Comic Finish(int theme, int stage)
		{
			Comic com = EventWindow.StartComic(0, theme, stage, 0);
			com.createNowPeriod_ = com.createEndPeriod_ - 1;
			RunUntil(() => com.comicState_ == 4 && Ap.subEvent.Size() == 0);
			return com;
		}

		[Fact]
		public void ComicIsMadeFromTheCallMenuAndCompleted()
		{
			TestGame.NewGame();
			// Two BD presses must open workWindow_. Four more confirm its choices and start the
			// comic, which is added last to comicList_ in state 1.
			TestGame.Press(VPad.BD);
			TestGame.Press(VPad.BD);
			Assert.NotNull(Ap.workWindow_);
			for (int i = 0; i < 4; i++)
			{
				TestGame.Press(VPad.BD);
			}
			Comic com = (Comic)Ap.comicList_.LastElement();
			Assert.Equal(1, com.comicState_);
			Assert.Equal(0, Ap.player.actionState[1]);
			RunUntil(() => com.comicState_ == 4);
			Assert.Equal(0, com.createEndFlag_);
			Assert.Equal(com.createEndPeriod_, com.createNowPeriod_);
			Assert.True(0 < com.param_[4]);
			Assert.Equal(1, Ap.player.actionState[1]);
			Assert.True(0 < Ap.player.stateList[13]);
			Assert.Equal(1, Ap.player.fixedEventFlag_[75]);
		}

		[Fact]
		public void ThemeLevelRisesAtTheTableThresholds()
		{
			TestGame.NewGame();
			int[] lv = new int[3], num = new int[3], exp = new int[3];
			for (int k = 0; k < 3; k++)
			{
				int before = Ap.player.stateList[13];
				Finish(0, 0);
				// Level, theme create count and knowledge gained are recorded after each of three
				// finished comics. The count drops back to 0 on a level-up, and knowledge must
				// rise only on the runs that level up.
				lv[k] = Ap.comTheme_[0].Lv;
				num[k] = Ap.comTheme_[0].createNum;
				exp[k] = Ap.player.stateList[13] - before;
			}
			// LvUpTable {1, 2, …}: level 1 after one comic, level 2 after two more.
			Assert.Equal(new[] { 1, 1, 2 }, lv);
			Assert.Equal(new[] { 0, 1, 0 }, num);
			Assert.True(0 < exp[0] && exp[1] == 0 && 0 < exp[2]);
		}

		[Theory]
		[InlineData(0, 0, 40)]
		[InlineData(1, 0, 20)]
		[InlineData(0, 1, 0)]
		[InlineData(0, 2, -20)]
		[InlineData(0, 4, -40)]
		public void PopularityTakesTheCombiBonus(int theme, int stage, int bonus)
		{
			TestGame.NewGame();
			Comic com = Finish(theme, stage);
			// Example: params of 100, 200, 300 and 400 give a mean of 250. With bonus 40 the
			// popularity is 250 + 250 * 40 / 100 = 350, and with -20 it is 200. Integer division
			// truncates both steps toward zero.
			int mean = (com.param_[0] + com.param_[1] + com.param_[2] + com.param_[3]) / 4;
			Assert.Equal(mean + mean * bonus / 100, com.param_[4]);
		}
	}
}
