using System;
using System.IO;
using System.Reflection;
using kairo.unity.ui;
using form;
using main;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts a new game the way Program does with no save, and drives its frames.</summary>
	internal static class TestGame
	{
		static TestGame()
		{
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
		}

		public static GameScene NewGame()
		{
			typeof(AppData).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			AppData ap = AppData.GetInstance();
			ap.player = new Player();
			GameScene scene = new GameScene();
			Canvas.GetInstance().SetForm(scene);
			return scene;
		}

		/// <summary>Runs n frames with the keys of the mask held (0: no key).</summary>
		public static void Frames(int n, int keys = 0)
		{
			for (int i = 0; i < n; i++)
			{
				Canvas.GetInstance().Frame(keys);
			}
		}

		/// <summary>One press: the key down for one frame, then one frame up.</summary>
		public static void Press(int key)
		{
			Frames(1, key);
			Frames(1);
		}
	}
}
