/*
 * Follows the player's stamina, physicalPoint_, through fainting while drawing, hospital recovery,
 * a stamina item, sleep and rest orders, and moving house. The tests treat actionState[3] as 1 at
 * home and 0 in hospital. Time passes through TestGame.Frames, often in multiples of
 * Player.CLOCK_FRAME. CloseWindows clears queued windows whenever a step would otherwise stop on a
 * dialog. The top of the stamina range is GetTotalParam()[0] * 10.
 */
using System;
using main;
using mySystem.ui;
using objects;
using resource;
using Xunit;

namespace Game.Tests
{
	public class CareTests
	{
		private static int WindowType(int i)
		{
			return ((EventWindow)AppData.GetInstance().subEvent.ElementAt(i)).GetWindowType();
		}

		/// <summary>Presses confirm until the window queue is empty.</summary>
		private static void CloseWindows()
		{
			// At most 100 rounds of ten frames plus BD. A window that never closes makes a later
			// assert fail instead of looping forever.
			for (int i = 0; i < 100 && AppData.GetInstance().subEvent.Size() > 0; i++)
			{
				TestGame.Frames(10);
				TestGame.Press(VPad.BD);
			}
		}

		[Fact]
		public void DrawingWithoutStaminaTakesThePlayerToHospitalAndHome()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			ap.comicList_.AddElement(new Comic { createEndPeriod_ = 100000 });
			ap.player.actionState[1] = 0;
			// 22 stamina, with a manuscript due far ahead. Drawing runs until actionState[3]
			// leaves 1, and it must end with 17 stamina and the player human in actionState 4.
			ap.player.physicalPoint_ = 22;
			for (int i = 0; i < 2000 && ap.player.actionState[3] == 1; i++)
			{
				TestGame.Frames(1);
			}
			Assert.Equal(17, ap.player.physicalPoint_);
			Assert.Equal(0, ap.player.actionState[3]);
			Assert.Equal(4, ap.GetPlayerHuman().actionState);
			// Up to 30 * 60 clock steps, closing windows between them, until the player is home
			// again. Stamina must then be back at its maximum.
			for (int i = 0; i < 30 * 60 && ap.player.actionState[3] == 0; i++)
			{
				CloseWindows();
				TestGame.Frames(Player.CLOCK_FRAME);
			}
			Assert.Equal(1, ap.player.actionState[3]);
			Assert.Equal(ap.player.GetTotalParam()[0] * 10, ap.player.physicalPoint_);
		}

		[Fact]
		public void HospitalRecoversSixAnHourOrTwelveWithAHotSpring()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			int max = ap.player.GetTotalParam()[0] * 10;
			ap.player.actionState[3] = 0;
			// Start 12 below the maximum at minute 59. Two frames pass the hour and add 6 (max -
			// 6).
			ap.player.physicalPoint_ = max - 12;
			ap.player.stateList[6] = 59;
			TestGame.Frames(2);
			Assert.Equal(max - 6, ap.player.physicalPoint_);
			// Room 2's defType-2 object is initialised as (4, 2, 0), which the test name calls a
			// hot spring. After 60 clock steps stamina must be full, the player home, and a
			// TYPE_DIALOG window first in the queue.
			Array.Find(ap.GetRoom(2).obj_, o => o.defType == 2).Init(4, 2, 0);
			TestGame.Frames(60 * Player.CLOCK_FRAME);
			Assert.Equal(max, ap.player.physicalPoint_);
			Assert.Equal(1, ap.player.actionState[3]);
			Assert.Equal(EventWindow.TYPE_DIALOG, WindowType(0));
		}

		[Fact]
		public void LowStaminaOffersTheItemAndUsesIt()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			RoomObject shelf = Array.Find(ap.GetRoom(3).obj_, o => o.defType == 2);
			// A type-3 item is placed on room 3's shelf. Stamina of 10 must make the second queued
			// window TYPE_USE_ITEM, and two BD presses must raise stamina to 40, empty the shelf
			// and leave the player at home.
			shelf.item_ = ObjectBase.CreateItem(3, shelf.pos_.x, shelf.pos_.y);
			ap.player.physicalPoint_ = 10;
			TestGame.Frames(2);
			Assert.Equal(EventWindow.TYPE_USE_ITEM, WindowType(1));
			TestGame.Press(VPad.BD);
			TestGame.Press(VPad.BD);
			Assert.Equal(40, ap.player.physicalPoint_);
			Assert.Null(shelf.item_);
			Assert.Equal(1, ap.player.actionState[3]);
		}

		[Fact]
		public void SleepAndRestOrdersFromTheMenu()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Human h = ap.GetPlayerHuman();
			ap.player.actionState[1] = 0;
			TestGame.Frames(2);
			// proExeNum_ is 2 while drawing. Menu row 6 must change it to 1, and row 5 must change
			// it to 0 and bring animState_ 12.
			Assert.Equal(2, h.proExeNum_);
			AssistantTests.Menu(6);
			TestGame.Frames(2);
			Assert.Equal(1, h.proExeNum_);
			AssistantTests.Menu(5);
			for (int i = 0; i < 2000 && h.animState_ != 12; i++)
			{
				TestGame.Frames(1);
			}
			Assert.Equal(0, h.proExeNum_);
			Assert.Equal(12, h.animState_);
		}

		[Fact]
		public void MovingHouseBuildsTheNextLayoutAndTheCharactersWalkIn()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Human h = ap.GetPlayerHuman();
			// Three moves in a row. stateList[11] counts them, and after each move the player must
			// walk to the new layout's chair, the defType-3 object in room 3.
			for (int n = 1; n <= 3; n++)
			{
				AssistantTests.Menu(4);
				Assert.Equal(EventWindow.TYPE_MOVE, WindowType(0));
				CloseWindows();
				Assert.Equal(n, ap.player.stateList[11]);
				RoomObject chair = Array.Find(ap.GetRoom(3).obj_, o => o.defType == 3);
				// Vector2D.Equals compares only x and y, so walkState does not affect this check.
				for (int i = 0; i < 3000 && !h.drawPos_.Equals(chair.pos_); i++)
				{
					TestGame.Frames(1);
				}
				Assert.Equal(chair.pos_, h.drawPos_);
			}
		}

		[Fact]
		public void MovingHouseCarriesTheFurnitureOver()
		{
			form.GameScene scene = TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			// Room 2's defType-2 object is set to (2, 5, 1) before a move. Afterwards the
			// defType-2 objTypes must read 5, 1, 2 in GetRoomAllObj order, room (0, 0)'s defType-4
			// object must have objType_ 2, and itemList[4][2][2] must be 1.
			Array.Find(ap.GetRoom(2).obj_, o => o.defType == 2).Init(2, 5, 1);
			ap.subEvent.AddElement(EventWindow.CreateMove(-1));
			CloseWindows();
			java.util.Vector all = ap.GetRoomAllObj();
			string items = "";
			for (int i = 0; i < all.Size(); i++)
			{
				RoomObject o = (RoomObject)all.ElementAt(i);
				items += o.defType == 2 ? o.objType_ + "," : "";
			}
			Assert.Equal("5,1,2,", items);
			Assert.Equal(2, Array.Find(ap.GetRoom(0, 0).obj_, o => o.defType == 4).objType_);
			Assert.Equal(1, ap.player.itemList[4][2][2]);
		}
	}
}
