/*
 * Runs the serial-chapter handling of GameScene by frames and key presses. Serial builds a new
 * game with one Comic in state 12 registered to publisher 0 of the player's road, and sets the
 * player's serial and request fields and the publisher's deadLine_ to 1. NextDay sets stateList[5]
 * to 23 and stateList[6] to 59, runs two frames, and then confirms the first window with BD until
 * none are left, recording each window's type. Each test then reads the Comic, Player and
 * Publisher fields that the scene has changed.
 */
using System.Collections.Generic;
using form;
using main;
using mySystem.ui;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	public class SerialTests
	{
		/// <summary>
		/// Serial sets these three fields and NextDay uses ap_, so every test has to call Serial
		/// first.
		/// </summary>
		private GameScene scene_;
		private AppData ap_;
		private Publisher pub_;

		/// <summary>A new game whose player draws chapter `chapter` of a serial for publisher 0; the chapters before it have rank 5.</summary>
		private Comic Serial(int chapter, bool done)
		{
			scene_ = TestGame.NewGame();
			ap_ = AppData.GetInstance();
			pub_ = ap_.publishData_[ap_.player.myRoad_][0];
			Comic com = new Comic { name_ = "连载", createID_ = 1, comicState_ = 12, serialNum_ = chapter, createEndFlag_ = done ? 0 : 1 };
			// The loop gives one rank entry of 5 to each earlier chapter; chapter 3 gets entries
			// for i = 1 and i = 2, so rankHistory.Size() is 2.
			for (int i = 1; i < chapter; i++)
			{
				com.rankHistory.AddElement(new int[] { 5 });
			}
			ap_.comicList_.AddElement(com);
			Player p = ap_.player;
			p.serialIndex_ = 1;
			p.createType_ = 2;
			p.requestIndex_ = 0;
			p.requestState_[0] = 2;
			pub_.deadLine_ = 1;
			return com;
		}

		/// <summary>Runs into the next day, then confirms every window it brings; returns the window types seen.</summary>
		private List<int> NextDay()
		{
			ap_.player.stateList[5] = 23;
			ap_.player.stateList[6] = 59;
			TestGame.Frames(2);
			List<int> seen = new List<int>();
			// The loop ends when subEvent is empty or after 3000 presses, and only the front
			// window's type is recorded before each press.
			for (int n = 0; n < 3000 && ap_.subEvent.Size() > 0; n++)
			{
				seen.Add(((EventWindow)ap_.subEvent.FirstElement()).GetWindowType());
				TestGame.Press(VPad.BD);
			}
			return seen;
		}

		[Fact]
		public void ReceivedChapterIsRankedAndTheNextStarts()
		{
			Comic com = Serial(2, true);
			com.setting_[3] = 1;
			long money = ap_.player.haveMoney;
			List<int> seen = NextDay();
			Assert.Contains(EventWindow.TYPE_RECIEVE_SERIAL, seen);
			Assert.Contains(EventWindow.TYPE_KNOW_EVENT, seen);
			// After the finished chapter 2 is received, serialNum_ moves to 3, a second rank entry
			// is added, createEndFlag_ goes back to 1, and deadLine_ becomes 7.
			Assert.Equal(0, com.knowEffectHistory_[3]);
			Assert.Equal(100, com.param_[0]);
			Assert.Equal(3, com.serialNum_);
			Assert.Equal(2, com.rankHistory.Size());
			Assert.Equal(1, com.createEndFlag_);
			Assert.Equal(7, pub_.deadLine_);
			Assert.True(ap_.player.haveMoney > money);
		}

		[Fact]
		public void UnfinishedChapterGetsOneDayThenTheIssueIsSkipped()
		{
			Comic com = Serial(3, false);
			// On the first day the unfinished chapter keeps deadLine_ at 1 and deadLinePlus_
			// becomes 1; on the second day restCount_ becomes 1 while serialNum_ and rankHistory
			// stay unchanged.
			NextDay();
			Assert.Equal(1, pub_.deadLine_);
			Assert.Equal(1, pub_.deadLinePlus_);
			NextDay();
			Assert.Equal(1, com.restCount_);
			Assert.Equal(3, com.serialNum_);
			Assert.Equal(2, com.rankHistory.Size());
			Assert.Equal(7, pub_.deadLine_);
			Assert.Equal(12, com.comicState_);
		}

		[Fact]
		public void SecondMissedIssueCancelsTheSerial()
		{
			Comic com = Serial(3, false);
			// Fixed event 74 is run for this comic and publisher, and with deadLinePlus_ already
			// at 1 the next day must give state 13, a serialIndex_ of int.MinValue and a
			// confidence_ that drops from 3 to 1.
			ap_.ExeFixedEvent(new java.util.Vector(), 74, true, string.Empty, com, pub_);
			pub_.deadLinePlus_ = 1;
			pub_.confidence_ = 3;
			NextDay();
			Assert.Equal(13, com.comicState_);
			Assert.Equal(int.MinValue, ap_.player.serialIndex_);
			Assert.Equal(1, pub_.confidence_);
		}

		[Fact]
		public void PrizeEntryShowsTheRaceAndTheAwardIsWon()
		{
			Comic com = Serial(10, false);
			// The sequence BD, seven BU presses, BD must leave an award-race window at the front
			// of subEvent.
			TestGame.Press(VPad.BD);
			for (int i = 0; i < 7; i++)
			{
				TestGame.Press(VPad.BU);
			}
			TestGame.Press(VPad.BD);
			Assert.Equal(EventWindow.TYPE_AWARD_RACE, ((EventWindow)ap_.subEvent.FirstElement()).GetWindowType());
			TestGame.Press(VPad.BD);
			// A rank-1 entry, 300000 sales and nominatFlag_ 2, with the clock fields set as below,
			// must bring a winning window within two frames.
			com.rankHistory.AddElement(new int[] { 1 });
			com.comicSaleAllNum_ = 300000;
			pub_.nominatFlag_ = 2;
			ap_.player.stateList[3] = 6;
			ap_.player.stateList[4] = 15;
			ap_.player.stateList[5] = 10;
			ap_.player.stateList[6] = 59;
			TestGame.Frames(2);
			Assert.Equal(EventWindow.TYPE_WINNING, ((EventWindow)ap_.subEvent.FirstElement()).GetWindowType());
			Assert.Equal(0, pub_.getTrophyFlag_[2]);
		}

		[Fact]
		public void VolumesSellAndATopChapterRaisesThePrintRunAndBringsTheOffer()
		{
			Comic com = Serial(5, true);
			com.param_ = new int[] { 999900, 999900, 999900, 999900, 999900 };
			int run = pub_.circulation_;
			List<int> seen = NextDay();
			// With all five param_ values at 999900, the total sales after one day are 1600.
			Assert.Equal(1 * 16 * 100, com.comicSaleAllNum_);
			Assert.Contains(EventWindow.TYPE_CIRCULATION, seen);
			Assert.Contains(EventWindow.TYPE_COMMODITY, seen);
			Assert.True(pub_.circulation_ > run);
		}

		[Fact]
		public void SalesMilestoneRule()
		{
			Comic com = Serial(2, false);
			Assert.False(scene_.CheckComicAchieve(com));
			// Traced in pairs: 15000 is reported, the same 15000 again is not, 20000 is not, 60000
			// is, 23400000 is, 25000000 is not, and 30000000 is.
			long[] total = { 15000, 15000, 20000, 60000, 23400000, 25000000, 30000000 };
			bool[] report = { true, false, false, true, true, false, true };
			for (int i = 0; i < total.Length; i++)
			{
				com.comicSaleAllNum_ = total[i];
				Assert.Equal(report[i], scene_.CheckComicAchieve(com));
			}
		}
	}
}
