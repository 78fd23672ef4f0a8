// Stands in for the engine's canvas helpers: key state of the host loop, random numbers, text helpers, dialogs.
using System;
using System.Globalization;
using kairo.unity.ui;
using mySystem.graph.scene.base_;

namespace mySystem.ui
{
	public static class CanvasEx
	{
		// Auto-repeat of GetKeyDtoA: first repeat after REPEAT_DELAY frames held, then every REPEAT_PERIOD frames.
		private const int REPEAT_DELAY = 10;
		private const int REPEAT_PERIOD = 3;

		/// <summary>A key of the mask went down this frame.</summary>
		public static bool GetKeyD(Canvas c, int keyMask)
		{
			for (int i = 0; i < Canvas.KeyCount; i++) {
				if ((keyMask & (1 << (16 + i))) != 0 && c.Held(i) == 1) {
					return true;
				}
			}
			return false;
		}

		/// <summary>A key of the mask went down this frame, or repeats while held.</summary>
		public static bool GetKeyDtoA(Canvas c, int keyMask)
		{
			for (int i = 0; i < Canvas.KeyCount; i++) {
				int n = c.Held(i);
				if ((keyMask & (1 << (16 + i))) != 0 && (n == 1 || (n >= REPEAT_DELAY && (n - REPEAT_DELAY) % REPEAT_PERIOD == 0))) {
					return true;
				}
			}
			return false;
		}

		/// <summary>Frames a key of the mask has been held so far (0 = not held).</summary>
		public static int GetKeyWaitTime(Canvas c, int keyMask)
		{
			int n = 0;
			for (int i = 0; i < Canvas.KeyCount; i++) {
				if ((keyMask & (1 << (16 + i))) != 0) {
					n = Math.Max(n, c.Held(i));
				}
			}
			return n;
		}

		/// <summary>Uniform in [min, max], both inclusive.</summary>
		public static int GetRand(Canvas c, int min, int max) { return min + c.rand_.Next(max - min + 1); }

		/// <summary>Uniform in [0, n).</summary>
		public static int GetRandInt(Canvas c, int n) { return c.rand_.Next(n); }

		public static int Sqrt(Canvas c, int v) { return v <= 0 ? 0 : (int)Math.Sqrt(v); }

		/// <summary>Splits on the literal separator like Java's String.split: empty fields are kept, trailing empty ones dropped.</summary>
		public static string[] Split(string s, string sep)
		{
			string[] parts = s.Split(sep);
			if (parts.Length == 1) {
				return parts;
			}
			int n = parts.Length;
			while (n > 0 && parts[n - 1].Length == 0) {
				n--;
			}
			Array.Resize(ref parts, n);
			return parts;
		}

		public static string CommaSeparate(long n) { return n.ToString("#,0", CultureInfo.InvariantCulture); }

		public static void ShowDialog(string title, string text) { Canvas.PrintDialog(title, text); }

		public static void ShowDialog(int type, string title, string text) { Canvas.PrintDialog(title, text); }

		public static MyFormBase GetExeProcess(Canvas c) { return c.Form; }
	}
}
