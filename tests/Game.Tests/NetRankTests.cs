/*
 * Runs the start form against a local ranking server taken from the rank alias, checking the
 * registration pages, the version check and score restore. Start finds a free port by binding a
 * listener to port 0 and releasing it, then serves on a background thread. It points NetRank at
 * that port and runs the optional before action on AppData before StartForm is set. InGame waits
 * up to 100 frames for GameScene to become the running form.
 */
extern alias rank;
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using kairo.unity.ui;
using main;
using mySystem.io;
using mySystem.ui;
using resource;
using Xunit;

namespace Game.Tests
{
	public class NetRankTests
	{
		/// <summary>
		/// The same bits as VPad.BU and VPad.BD.
		/// </summary>
		private const int DOWN = 1 << 19, SELECT = 1 << 20;

		/// <summary>A new game, the server stand-in on a free local port, and the start form running.</summary>
		private static rank::RankServer.Server Start(int version, string pages, Action<AppData> before = null)
		{
			TestGame.NewGame();
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			rank::RankServer.Server s = new rank::RankServer.Server(port, version, pages);
			new Thread(s.Serve) { IsBackground = true }.Start();
			// The environment variable is set before NetRank.Init, and URL_CGI is overwritten
			// after it, so requests reach the local port.
			Environment.SetEnvironmentVariable("GAME_SOURCE_URL", "http://127.0.0.1/app/bin/app.jar");
			NetRank.Init();
			NetRank.URL_CGI = "http://127.0.0.1:" + port + "/app/bin/../../cgi/";
			before?.Invoke(AppData.GetInstance());
			Canvas.GetInstance().SetForm(new StartForm());
			return s;
		}

		private static bool InGame()
		{
			for (int i = 0; i < 100 && !(CanvasEx.GetExeProcess(Canvas.GetInstance()) is form.GameScene); i++)
			{
				TestGame.Frames(1);
			}
			return CanvasEx.GetExeProcess(Canvas.GetInstance()) is form.GameScene;
		}

		[Fact]
		public void RegistrationShowsThePagesAndStartsTheGame()
		{
			// The server's page data gives the id 7 on its first line, then an entry line with two
			// pages and an image line.
			rank::RankServer.Server s = Start(SoftConstants.VER_NUMBER, "7\nhttp://x/,第一页|第二行,第二页\niVBORw0KGgo=");
			// Waits up to 200 frames for the registration to report id 7.
			for (int i = 0; i < 200 && NetRank.GetCmId() != 7; i++)
			{
				TestGame.Frames(1);
			}
			StartForm start = Assert.IsType<StartForm>(CanvasEx.GetExeProcess(Canvas.GetInstance()));
			Assert.Equal(7, NetRank.GetCmId());
			// The first page shows its entry's picture.
			object regist = typeof(StartForm).GetField("regist_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(start);
			Assert.NotNull(regist.GetType().GetField("cmImage_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(regist));
			// DOWN then SELECT leaves the pages. The game must then start with
			// systemSettingInfo_[6] at 8.
			TestGame.Press(DOWN);
			TestGame.Press(SELECT);
			Assert.True(InGame());
			Assert.Equal(8, AppData.GetInstance().systemSettingInfo_[6]);
			s.Stop();
		}

		[Fact]
		public void NoPagesGoesStraightOn()
		{
			rank::RankServer.Server s = Start(SoftConstants.VER_NUMBER, null);
			Assert.True(InGame());
			Assert.Equal(8, AppData.GetInstance().systemSettingInfo_[6]);
			s.Stop();
			// A page-set id with no entries builds no pages either.
			s = Start(SoftConstants.VER_NUMBER, "7");
			Assert.True(InGame());
			s.Stop();
		}

		[Fact]
		public void NewerServerAsksForAVersionUp()
		{
			// A server one version ahead: the game still starts, but setting [6] stays 0 and no id
			// is stored.
			rank::RankServer.Server s = Start(SoftConstants.VER_NUMBER + 1, "7\nhttp://x/,第一页\niVBORw0KGgo=");
			Assert.True(InGame());
			Assert.Equal(0, AppData.GetInstance().systemSettingInfo_[6]);
			Assert.Equal(0, NetRank.GetCmId());
			s.Stop();
		}

		[Fact]
		public void RestoreFlagBringsTheScoresBack()
		{
			rank::RankServer.Server s = Start(SoftConstants.VER_NUMBER, null, ap =>
			{
				// This runs before StartForm. It registers 4321 on the server with the arguments
				// "2" and "0", sets restore flag [10], and stores 99 locally in slot 0. After
				// start the slots must read 0, 0, 4321, slot 2 must carry the restored name, and
				// the flag must be cleared.
				MyConnection.Connect(NetRank.CgiRegistScoreURL("2", "4321", "0"), null, true);
				ap.systemSettingInfo_[10] = 1;
				ap.SetLocalHighscore(0, 99);
			});
			Assert.True(InGame());
			AppData ap = AppData.GetInstance();
			Assert.Equal(new long[] { 0, 0, 4321 }, new[] { ap.GetLocalHighscore(0), ap.GetLocalHighscore(1), ap.GetLocalHighscore(2) });
			Assert.Equal("[以前的分数]", ap.GetHighscoreName(2));
			Assert.Equal(0, ap.systemSettingInfo_[10]);
			s.Stop();
		}
	}
}
