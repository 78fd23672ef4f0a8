/*
 * Tests that game state written by AppData.SaveData into the directory named by GAME_SAVE_DIR
 * comes back through a fresh AppData. UseDir points a test at a new temporary directory, and
 * Restart discards the AppData singleton and reads the settings again, so each test runs SaveData,
 * then Restart, then LoadSaveData. Bytes serialises a Human through a DataOutputStream, which lets
 * two Humans be compared byte for byte rather than field by field.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using java.io;
using main;
using objects;
using resource;
using Xunit;

namespace Game.Tests
{
	public class SaveTests
	{
		private static string UseDir()
		{
			// The Guid gives each call a directory name no earlier test has used, so no older save
			// files can be found there; the directory is not created here.
			string dir = Path.Combine(Path.GetTempPath(), "save-tests-" + Guid.NewGuid());
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			return dir;
		}

		/// <summary>A fresh AppData with the settings read, as at the program's start.</summary>
		private static AppData Restart()
		{
			// Setting the private static instance_ to null through reflection lets the next
			// GetInstance call build a new AppData, so the checks that follow read only what was
			// loaded.
			typeof(AppData).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			AppData ap = AppData.GetInstance();
			ap.LoadSettingData();
			return ap;
		}

		private static byte[] Bytes(Human h)
		{
			MemoryStream m = new MemoryStream();
			h.Save(new DataOutputStream(m));
			return m.ToArray();
		}

		[Fact]
		public void GameSavedAndLoadedThroughAppData()
		{
			TestGame.NewGame();
			UseDir();
			TestGame.Frames(600);
			AppData ap = AppData.GetInstance();
			// A coledRate_ of 40 is a value that a new game would not supply by itself, so reading
			// it back after the reload shows that the comic list was saved.
			ap.comicList_.AddElement(new Comic { name_ = "试作", comicState_ = 1, coledRate_ = 40 });
			ap.player.haveMoney = 321;
			ap.SaveData();
			AppData ld = Restart();
			// Right after Restart only the settings are loaded, and index 7 reads 0 here, whereas
			// the empty directory in the last test gives 1.
			Assert.Equal(0, ld.systemSettingInfo_[7]);
			ld.LoadSaveData(true);
			Assert.Equal(321, ld.player.haveMoney);
			Assert.Equal(ap.player.stateList, ld.player.stateList);
			Assert.Equal(40, ((Comic)ld.comicList_.ElementAt(0)).coledRate_);
			Assert.Equal(ap.human_.Size(), ld.human_.Size());
			// Comparing the serialised bytes covers every field that Human.Save writes, not only
			// the few fields asserted above.
			Assert.Equal(Bytes(ap.GetPlayerHuman()), Bytes(ld.GetPlayerHuman()));
			Assert.Equal(ap.GetRoomAllObj().Size(), ld.GetRoomAllObj().Size());
		}

		[Fact]
		public void ComicFinishedUnderItsCompletionWindowIsInStockAfterReload()
		{
			TestGame.NewGame();
			UseDir();
			AppData ap = AppData.GetInstance();
			Comic com = EventWindow.StartComic(0, 0, 0, 0);
			// The comic starts one period before createEndPeriod_, and the loop stops when
			// createEndFlag_ reaches 0 or after 20000 presses, so it cannot hang; BD is pressed
			// only while a window is open.
			com.createNowPeriod_ = com.createEndPeriod_ - 1;
			for (int i = 0; i < 20000 && com.createEndFlag_ != 0; i++)
			{
				TestGame.Press(ap.subEvent.Size() > 0 ? mySystem.ui.VPad.BD : 0);
			}
			Assert.Contains(EventWindow.TYPE_WRITING_COMPLETE, Enumerable.Range(0, ap.subEvent.Size()).Select(i => ((EventWindow)ap.subEvent.ElementAt(i)).GetWindowType()));
			ap.SaveData();
			AppData ld = Restart();
			ld.LoadSaveData(true);
			Assert.Equal(4, ((Comic)ld.comicList_.LastElement()).comicState_);
		}

		[Fact]
		public void HumanSaveRoundTripWithNullRootGoal()
		{
			TestGame.NewGame();
			TestGame.Frames(300);
			Human h = AppData.GetInstance().GetPlayerHuman();
			// A failed room crossing leaves rootGoalPos_ null.
			typeof(Human).GetField("rootGoalPos_", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(h, null);
			// Save has to write a null rootGoalPos_ in a form that Load accepts, and saving the
			// loaded copy must give the same bytes again.
			byte[] a = Bytes(h);
			Human copy = new Human();
			copy.Load(new DataInputStream(a));
			Assert.Equal(a, Bytes(copy));
		}

		[Fact]
		public void MissingOrDamagedSaveGivesNewGame()
		{
			TestGame.NewGame();
			string dir = UseDir();
			Assert.Equal(1, Restart().systemSettingInfo_[7]);
			TestGame.NewGame();
			AppData.GetInstance().SaveData();
			// Four bytes overwrite game.dat, and the assertions after it expect the load to leave
			// player null and human_ empty.
			File.WriteAllBytes(Path.Combine(dir, "game.dat"), new byte[] { 0, 0, 0, 3 });
			AppData ap = Restart();
			ap.LoadSaveData(true);
			Assert.Equal(1, ap.systemSettingInfo_[7]);
			Assert.Null(ap.player);
			Assert.Equal(0, ap.human_.Size());
			// setting.dat is also replaced with five bytes, and Restart still gives 1 at index 7.
			File.WriteAllBytes(Path.Combine(dir, "setting.dat"), new byte[] { 0, 0, 0, 200, 1 });
			Assert.Equal(1, Restart().systemSettingInfo_[7]);
		}
	}
}
