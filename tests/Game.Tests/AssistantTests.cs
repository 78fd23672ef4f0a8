/*
 * Drives a new game through assistant hiring, desk registration and monthly pay by key presses and
 * frame steps, then checks the AppData singleton. Each test calls TestGame.NewGame before reading
 * or changing AppData. Menu is shared with CareTests, which use it to pick rows of the call menu.
 */
using System;
using main;
using mySystem.ui;
using objects;
using script;
using Xunit;

namespace Game.Tests
{
	public class AssistantTests
	{
		/// <summary>Opens the call menu and confirms its row.</summary>
		internal static void Menu(int row)
		{
			// The first BD opens the menu, BU is pressed row times, and the last BD confirms. Row
			// 0 therefore means two BD presses in a row.
			TestGame.Press(VPad.BD);
			for (int i = 0; i < row; i++)
			{
				TestGame.Press(VPad.BU);
			}
			TestGame.Press(VPad.BD);
		}

		private static RoomObject[] AssiRoomObj()
		{
			return AppData.GetInstance().GetRoom(4).obj_;
		}

		[Fact]
		public void HireFromMenuAndWork()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			// Row 3 of the call menu. The presses below then step through the assistant pages.
			Menu(3);
			TestGame.Press(VPad.BD);	// the discovery page of the two first assistants
			TestGame.Press(VPad.BD);	// 雇佣助手
			TestGame.Press(VPad.BR);	// page 2
			TestGame.Press(VPad.BD);	// hire
			TestGame.Press(VPad.BD);	// the notice
			Human h = AssistantData.GetHuman(1);
			Assert.Equal(0, ap.subEvent.Size());
			// The expected balance is a purse of 50, less assistant 1's pay_ taken once for the
			// hire.
			Assert.Equal(50 - ap.assiData_[1].pay_, ap.player.haveMoney);
			Assert.Equal(1, h.arrayID_);
			// A drawing player whose manuscript lies on the desk: the assistant comes, takes it over and works.
			resource.Comic com = new resource.Comic { createEndPeriod_ = 100000 };
			ap.comicList_.AddElement(com);
			// actionState[1] of 0 is the drawing setting that CareTests and ComicTests also use.
			ap.player.actionState[1] = 0;
			// The loop is capped at 20000 frames, so a stuck assistant fails the asserts below
			// instead of hanging the run. It stops on the first frame in which the assistant holds
			// a parameter-add object.
			for (int i = 0; i < 20000 && h.comicAddParamObj_ == null; i++)
			{
				TestGame.Frames(1);
			}
			Assert.Equal(4, h.assiMode_);
			// drawing is the level param_[0] must reach once the pending add is applied. After
			// PARAM_UP_LIFE + 1 frames the object must be gone and the parameter must be at least
			// that high.
			int drawing = com.param_[0] + h.comicAddParamObj_.value_;
			TestGame.Frames(ObjectBase.PARAM_UP_LIFE + 1);
			Assert.Null(h.comicAddParamObj_);
			Assert.True(drawing <= com.param_[0]);
		}

		[Fact]
		public void DesksOfTheAssistantsRoomAreRegistered()
		{
			form.GameScene scene = TestGame.NewGame();
			Assert.Null(AssistantData.Hire(0));
			Assert.Null(AssistantData.Hire(3));
			Assert.NotNull(AssistantData.Hire(1));
			RoomObject[] o = AssiRoomObj();
			// Only objects of defType 0 and 3 are kept. Their deskRegistNum_ values must read 0,
			// 0, 3, 3, and must still do so after MoveInit(2) and two frames.
			Assert.Equal(new[] { 0, 0, 3, 3 }, Array.ConvertAll(Array.FindAll(o, x => x.defType == 0 || x.defType == 3), x => x.deskRegistNum_));
			scene.MoveInit(2);
			TestGame.Frames(2);
			Assert.Equal(new[] { 0, 0, 3, 3 }, Array.ConvertAll(Array.FindAll(AssiRoomObj(), x => x.defType == 0 || x.defType == 3), x => x.deskRegistNum_));
			AssistantData.Dismiss(0);
			// Dismissing assistant 0 must reset its desk to int.MinValue, the unset value these
			// tests also expect for requestIndex_ and serialIndex_.
			Assert.Equal(int.MinValue, Array.Find(AssiRoomObj(), x => x.defType == 0).deskRegistNum_);
		}

		[Fact]
		public void PayAndGrowthOnTheFirstOfTheMonth()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			ap.player.haveMoney = 1000;
			AssistantData.Hire(0);
			AssistantData.Hire(1);
			AssistantData a = ap.assiData_[0];
			int speed = a.param_[0];
			// Day 30 at 23:59, so two frames carry the clock into the first of the month.
			ap.player.stateList[4] = 30;
			ap.player.stateList[5] = 23;
			ap.player.stateList[6] = 59;
			TestGame.Frames(2);
			// Example: with pays of 10 and 20 the expected balance is 1000 - 2 * (10 + 20) = 940.
			// Assistant 0's param_[0] must also grow by 10, and the last queued window must be
			// TYPE_GROW_ASSI.
			Assert.Equal(1000 - 2 * (a.pay_ + ap.assiData_[1].pay_), ap.player.haveMoney);
			Assert.Equal(speed + 10, a.param_[0]);
			Assert.Equal(resource.EventWindow.TYPE_GROW_ASSI, ((resource.EventWindow)ap.subEvent.LastElement()).GetWindowType());
		}
	}
}
