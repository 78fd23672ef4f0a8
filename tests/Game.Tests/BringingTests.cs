/*
 * Checks publisher visits: bringing a manuscript, auto-refusal, visits during a serial, and the
 * reports at the turn of the day. Each test queues EventWindows in AppData.subEvent or changes
 * publisher and player fields, then runs frames over midnight. Start empties the queue after
 * NewGame, so Types and the ElementAt indexes see only windows the test itself caused.
 */
using System.Collections.Generic;
using main;
using mySystem.ui;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	public class BringingTests
	{
		private static AppData Start()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			// Windows queued by the new game would otherwise appear first and shift every index
			// the asserts read.
			ap.subEvent.RemoveAllElements();
			return ap;
		}

		/// <summary>Runs the game over the next midnight.</summary>
		private static void PassMidnight(AppData ap)
		{
			// Hour 23, minute 59. Four frames are enough to carry the clock past midnight.
			ap.player.stateList[5] = 23;
			ap.player.stateList[6] = 59;
			TestGame.Frames(4);
		}

		/// <summary>
		/// Window types in queue order, for the Contains and DoesNotContain checks.
		/// </summary>
		private static List<int> Types(AppData ap)
		{
			List<int> type = new List<int>();
			for (int i = 0; i < ap.subEvent.Size(); i++)
			{
				type.Add(((EventWindow)ap.subEvent.ElementAt(i)).GetWindowType());
			}
			return type;
		}

		[Fact]
		public void BringingAFirstContactEndsInTheEvaluationAndConfidenceOne()
		{
			AppData ap = Start();
			Publisher pub = ap.publishData_[ap.player.myRoad_][0];
			// Confidence 0 makes this the publisher's first contact. The test expects confidence
			// to become exactly 1 and the comic to stay in state 4.
			pub.confidence_ = 0;
			Comic com = new Comic { name_ = "试作", comicState_ = 4 };
			ap.comicList_.AddElement(com);
			ap.subEvent.AddElement(EventWindow.CreateBringing(-1, pub, com));
			// 160 frames let the bringing window play before BD confirms it. The queue must then
			// hold an evaluation window followed by a confidence-change window.
			TestGame.Frames(160);
			TestGame.Press(VPad.BD);
			Assert.Equal(EventWindow.TYPE_EVALUATION, ((EventWindow)ap.subEvent.ElementAt(0)).GetWindowType());
			Assert.Equal(EventWindow.TYPE_CONFIDENCE_CHANGE, ((EventWindow)ap.subEvent.ElementAt(1)).GetWindowType());
			Assert.Equal(1, pub.confidence_);
			Assert.Equal(4, com.comicState_);
		}

		[Fact]
		public void AutoRefusalKeepsThatPublisherFromRequesting()
		{
			AppData ap = Start();
			Publisher pub = ap.publishData_[ap.player.myRoad_][0];
			ap.subEvent.AddElement(EventWindow.CreateAutoDenial(-1, pub, 0));
			TestGame.Frames(1);
			// BR then BD answers the auto-denial window. readOneAutoDenial_ is then expected to be
			// 0.
			TestGame.Press(VPad.BR);
			TestGame.Press(VPad.BD);
			Assert.Equal(0, pub.readOneAutoDenial_);
			// Only the refusing publisher has any confidence, and every visitWait_ is 0, so it is
			// the only candidate at midnight. requestIndex_ must stay int.MinValue, while a
			// TYPE_POPUP window must still be queued.
			foreach (Publisher p in ap.publishData_[ap.player.myRoad_])
			{
				p.confidence_ = p == pub ? 1 : 0;
				p.visitWait_ = 0;
			}
			PassMidnight(ap);
			Assert.Equal(int.MinValue, ap.player.requestIndex_);
			Assert.Contains(EventWindow.TYPE_POPUP, Types(ap));
		}

		[Fact]
		public void EditorAboveConfidenceThreeBringsNoOneShotDuringASerial()
		{
			AppData ap = Start();
			foreach (Publisher p in ap.publishData_[ap.player.myRoad_])
			{
				p.confidence_ = 0;
			}
			// Publisher 0 alone has confidence, at 4, and it has no wait. serialIndex_ points at a
			// state-5 comic, so the player is in a serial, and no request and no popup may follow.
			ap.publishData_[ap.player.myRoad_][0].confidence_ = 4;
			ap.publishData_[ap.player.myRoad_][0].visitWait_ = 0;
			Comic com = new Comic { name_ = "连载", createID_ = 7, comicState_ = 5 };
			ap.comicList_.AddElement(com);
			ap.player.serialIndex_ = com.createID_;
			PassMidnight(ap);
			Assert.Equal(int.MinValue, ap.player.requestIndex_);
			Assert.DoesNotContain(EventWindow.TYPE_POPUP, Types(ap));
		}

		[Fact]
		public void ReportAfterAReloadShowsTheWholeRiseOfTheCapacity()
		{
			AppData ap = Start();
			// stateList[13] is seeded with 20, and a fresh GameScene stands in for a reload. The
			// private generalReportVal_ of the first report is read by reflection and must be {1,
			// 3}.
			ap.player.stateList[13] = 20;
			kairo.unity.ui.Canvas.GetInstance().SetForm(new form.GameScene());
			PassMidnight(ap);
			EventWindow report = (EventWindow)ap.subEvent.FirstElement();
			Assert.Equal(EventWindow.TYPE_GENERAL_REPORT, report.GetWindowType());
			Assert.Equal(new[] { 1, 3 }, typeof(EventWindow).GetField("generalReportVal_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(report));
		}

		[Fact]
		public void TheNextDayReportsTheKnowledgeCapacityAndATaskEarnsPoints()
		{
			AppData ap = Start();
			// Knowledge is raised by 100 before midnight. The next day must bring a report, a
			// problem window and a problem-transfer window, set stateList[20] to 11, and raise the
			// last netRank_ entry.
			ap.player.stateList[13] += 100;
			int points = ap.player.netRank_[ap.player.netRank_.Length - 1];
			PassMidnight(ap);
			List<int> type = Types(ap);
			Assert.Contains(EventWindow.TYPE_GENERAL_REPORT, type);
			Assert.Contains(EventWindow.TYPE_PROBLEM, type);
			Assert.Contains(EventWindow.TYPE_PROBLEM_TRANS, type);
			Assert.Equal(11, ap.player.stateList[20]);
			Assert.True(ap.player.netRank_[ap.player.netRank_.Length - 1] > points);
		}
	}
}
