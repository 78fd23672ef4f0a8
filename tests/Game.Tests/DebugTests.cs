using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using main;
using Xunit;

namespace Game.Tests
{
	public class DebugTests
	{
		/// <summary>The debug entries exist only with GAME_DEBUG=1, read once at start, so the program runs on its own.</summary>
		[Fact]
		public void TheMoneyRowOfTheDebugWindowAddsMoney()
		{
			ProcessStartInfo si = new ProcessStartInfo("dotnet", "\"" + typeof(AppData).Assembly.Location + "\"") {
				RedirectStandardInput = true, RedirectStandardOutput = true };
			si.Environment["GAME_DEBUG"] = "1";
			si.Environment.Remove("GAME_SOURCE_URL");
			si.Environment["GAME_SAVE_DIR"] = Path.Combine(Path.GetTempPath(), "game-debug-" + Environment.ProcessId);
			using Process p = Process.Start(si);
			// The call menu, UP to its last entry (debug), DOWN to row 4 (money), SELECT.
			p.StandardInput.Write("SELECT\nx1\nUP\nx1\nSELECT\nx1\nDOWN\nx1\nDOWN\nx1\nDOWN\nx1\nDOWN\nx1\nSELECT\nx1\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			MatchCollection m = Regex.Matches(output, "4 金钱 (-?\\d+)");
			Assert.True(m.Count > 1, output);
			Assert.Equal(long.Parse(m[0].Groups[1].Value) + 1000, long.Parse(m[m.Count - 1].Groups[1].Value));
		}
	}
}
