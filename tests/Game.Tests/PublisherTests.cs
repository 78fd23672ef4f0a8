/*
 * Exercises publisher deadlines, contests, one-shot results, fees and grades, partly through
 * GameScene methods called directly and partly by running frames. Add builds each comic with a
 * name and createID_ taken from the current list size, so the values differ within a test. It sets
 * all four params to power * 100. Confirm gives each queued window 25 frames before BD, for at
 * most 100 windows.
 */
using form;
using main;
using mySystem.ui;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	public class PublisherTests
	{
		private static Comic Add(AppData ap, int state, int power)
		{
			// Example: with 3 comics already listed, the new one is "测试3" with createID_ 103. With
			// power 50 each param is 5000.
			Comic c = new Comic { name_ = "测试" + ap.comicList_.Size(), createID_ = 100 + ap.comicList_.Size(), comicState_ = state, createEndFlag_ = 0 };
			for (int i = 0; i < 4; i++)
			{
				c.param_[i] = power * 100;
			}
			ap.comicList_.AddElement(c);
			return c;
		}

		/// <summary>Confirms the queued windows one by one until the queue is empty.</summary>
		private static void Confirm(AppData ap)
		{
			for (int i = 0; i < 100 && ap.subEvent.Size() > 0; i++)
			{
				TestGame.Frames(25);
				TestGame.Press(VPad.BD);
			}
		}

		[Fact]
		public void DeadlineHandsInAStockComic()
		{
			GameScene scene = TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Comic com = Add(ap, 4, 50);
			// Request 1 is pending in state 1, and a stock comic (state 4) exists.
			// DeadLineExe(false) must return true, and after three confirmations the comic must be
			// handed in: state 9, readOneWait_ 3, publisher 1, request state 3.
			ap.player.requestIndex_ = 1;
			ap.player.requestState_[1] = 1;
			Assert.True(scene.DeadLineExe(false));
			TestGame.Frames(61);
			TestGame.Press(VPad.BD);
			TestGame.Press(VPad.BD);
			TestGame.Press(VPad.BD);
			Assert.Equal(9, com.comicState_);
			Assert.Equal(3, com.readOneWait_);
			Assert.Equal(1, com.publisherIndex_);
			Assert.Equal(3, ap.player.requestState_[1]);
		}

		[Fact]
		public void MissedSerialChapterIsExtendedOnceThenCancelled()
		{
			GameScene scene = TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Publisher pub = ap.publishData_[0][0];
			// A serial comic in state 12 with createEndFlag_ 1 misses its chapter. At confidence 3
			// the first call must return false and grant one extension, with deadLinePlus_ and
			// deadLine_ both at 1.
			Comic com = Add(ap, 12, 50);
			com.serialNum_ = 1;
			com.createEndFlag_ = 1;
			Player p = ap.player;
			p.serialIndex_ = com.createID_;
			p.createType_ = 2;
			p.requestIndex_ = 0;
			p.requestState_[0] = 2;
			pub.confidence_ = 3;
			Assert.False(scene.DeadLineExe(false));
			Assert.Equal(1, pub.deadLinePlus_);
			Assert.Equal(1, pub.deadLine_);
			// With deadLine_ at 0 and fixedEventFlag_[74] set, the next call must cancel the
			// serial. The comic goes to state 13, confidence drops to 1, request 0 is cleared and
			// serialIndex_ returns to int.MinValue.
			pub.deadLine_ = 0;
			ap.player.fixedEventFlag_[74] = 1;
			scene.DeadLineExe(false);
			Assert.Equal(13, com.comicState_);
			Assert.Equal(1, pub.confidence_);
			Assert.Equal(0, p.requestState_[0]);
			Assert.Equal(int.MinValue, p.serialIndex_);
		}

		[Fact]
		public void ContestEntryWinsTheGrandPrizeAtThreeOClock()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Publisher pub = ap.publishData_[0][0];
			// Power 400 gives params of 40000, judged on the publisher's first release date, which
			// is also today. The loop waits up to 3000 frames for the entry to leave state 2. It
			// must reach state 17, set confidence to 3, pay payDef_ * 10, and record a trophy
			// dated that day.
			Comic com = Add(ap, 2, 400);
			com.contributeJudgeDay_ = pub.releaseDate_[0];
			ap.player.stateList[4] = pub.releaseDate_[0];
			long money = ap.player.haveMoney;
			for (int i = 0; i < 3000 && com.comicState_ == 2; i++)
			{
				TestGame.Frames(1);
			}
			Assert.Equal(17, com.comicState_);
			Assert.Equal(3, pub.confidence_);
			Confirm(ap);
			Assert.Equal(money + pub.payDef_ * 10, ap.player.haveMoney);
			Assert.Equal(pub.releaseDate_[0], ap.trophyList_[0].getDate_);
			Assert.Equal(0, ap.player.openPlan_[ap.trophyList_[0].effectScr_]);
		}

		[Fact]
		public void OneShotResultPaysTheFeeAndRaisesConfidence()
		{
			GameScene scene = TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Publisher pub = ap.publishData_[0][0];
			pub.confidence_ = 1;
			ap.player.requestIndex_ = 0;
			ap.player.requestState_[0] = 3;
			Comic com = Add(ap, 9, 400);
			// Theme 0 and stage 0 both get goodFan_ 4. The expected fee is plain payDef_ * 3, with
			// confidence rising from 1 to 2.
			ap.comTheme_[0].goodFan_ = ap.comStage_[0].goodFan_ = 4;
			long money = ap.player.haveMoney;
			Assert.True(scene.ProReadOneResult(com));
			Confirm(ap);
			Assert.Equal(10, com.comicState_);
			Assert.Equal(money + pub.payDef_ * 3, ap.player.haveMoney);
			Assert.Equal(2, pub.confidence_);
			Assert.Equal(0, ap.player.requestState_[0]);
		}

		[Fact]
		public void GradesStartAtTheBarAndRiseAtOneAndAHalfAndTwice()
		{
			Publisher pub = Publisher.CreateTable()[0][0];
			// bar is payDef_ * 40. If payDef_ were 10, bar is 400: 399 gives grade 1 with no fee,
			// 400 grade 2 and fee 20, 600 grade 3 and fee 50, 800 grade 4 and fee 100.
			int bar = pub.payDef_ * 40;
			Comic c = new Comic();
			Assert.Equal(new int[] { 1, 0 }, pub.GetPointJudgment(1, bar - 1, c));
			Assert.Equal(new int[] { 2, pub.payDef_ * 2 }, pub.GetPointJudgment(1, bar, c));
			Assert.Equal(new int[] { 3, pub.payDef_ * 5 }, pub.GetPointJudgment(1, bar * 3 / 2, c));
			Assert.Equal(new int[] { 4, pub.payDef_ * 10 }, pub.GetPointJudgment(1, bar * 2, c));
			// With first argument 0, bar - bar / 11 (400 - 36 = 364 in the example) already grades
			// 2. With first argument 4, twice the bar pays payDef_ * 9 rather than 10.
			Assert.Equal(2, pub.GetPointJudgment(0, bar - bar / 11, c)[0]);
			Assert.Equal(new int[] { 4, pub.payDef_ * 9 }, pub.GetPointJudgment(4, bar * 2, c));
		}

		[Fact]
		public void FeeIsMultipliedByTheFanMatch()
		{
			GameScene scene = TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Publisher pub = ap.publishData_[0][0];
			pub.confidence_ = 1;
			ap.player.requestIndex_ = 0;
			Comic com = Add(ap, 9, 400);
			// Both goodFan_ values are set to the publisher's fanLayer_[0][0]. The fee must then
			// be payDef_ * 3 * 4, four times the unmatched fee of the test above.
			ap.comTheme_[0].goodFan_ = ap.comStage_[0].goodFan_ = pub.fanLayer_[0][0];
			long money = ap.player.haveMoney;
			scene.ProReadOneResult(com);
			Confirm(ap);
			Assert.Equal(money + pub.payDef_ * 3 * 4, ap.player.haveMoney);
		}

		[Fact]
		public void OneShotExperienceIsGivenOnlyOncePerPublisher()
		{
			GameScene scene = TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Publisher pub = ap.publishData_[0][0];
			pub.confidence_ = 1;
			for (int i = 0; i < 2; i++)
			{
				Comic com = Add(ap, 2, 400);
				com.contributeJudgeDay_ = pub.releaseDate_[0];
				// Pro15Hour must judge each entry to state 20. stateList[13] must read 15 after
				// both entries, so the second adds no experience, and addExpFirstFlag_ ends at 0.
				Assert.True(scene.Pro15Hour(com));
				Assert.Equal(20, com.comicState_);
				Assert.Equal(15, ap.player.stateList[13]);
			}
			Assert.Equal(0, pub.addExpFirstFlag_);
		}
	}
}
