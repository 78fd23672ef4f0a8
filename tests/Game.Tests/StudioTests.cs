using System;
using main;
using mySystem.lib.geom;
using objects;
using Xunit;

namespace Game.Tests
{
	public class StudioTests
	{
		/// <summary>A new game's studio runs by itself: the player walks to the desk and sits, and at night lies in bed.</summary>
		[Fact]
		public void PlayerReachesDeskAndBedWithinADay()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Human h = ap.GetPlayerHuman();
			RoomObject chair = Array.Find(ap.GetRoom(3).obj_, o => o.defType == 3);
			RoomObject bed = Array.Find(ap.GetRoom(2).obj_, o => o.defType == 1);
			bool desk = false, slept = false;
			for (int i = 0; i < 24 * 60 * Player.CLOCK_FRAME && !slept; i++)
			{
				TestGame.Frames(1);
				desk |= (h.animState_ == 8 || h.animState_ == 10) && h.drawPos_.Equals(chair.pos_);
				slept = h.animState_ == 12 && h.drawPos_.Equals(bed.pos_);
			}
			Assert.True(desk);
			Assert.True(slept);
			Assert.True(ap.player.CheckSleepTime());
		}

		/// <summary>An empty (null) slot of the room grid is passed over when the walk to the bed is set.</summary>
		[Fact]
		public void WalkPointSkipsAnEmptySlotOfTheGrid()
		{
			TestGame.NewGame();
			AppData ap = AppData.GetInstance();
			Room bedroom = ap.GetRoom(2);
			ap.room_[1][1] = null;
			Assert.Same(bedroom, ap.GetPlayerHuman().SetWalkPoint(2, 1));
		}
	}
}
