// Stands in for the engine's canvas and update loop: reads input lines from stdin, runs frames, prints the screen.
using System;
using System.Text;
using kairo.unity.surface;
using mySystem.graph.scene.base_;

namespace kairo.unity.ui
{
	public class Canvas
	{
		// Key names in mask order: LEFT = 1<<16 … SOFT2 = 1<<22.
		private static readonly string[] KEY_NAMES = { "LEFT", "UP", "RIGHT", "DOWN", "SELECT", "SOFT1", "SOFT2" };
		private static readonly Canvas instance_ = new Canvas();

		internal readonly Random rand_ = new Random();
		private readonly int[] held_ = new int[KEY_NAMES.Length];
		private MyFormBase form_;
		private int click_;
		private bool terminate_;
		private int frame_;
		private Graphics last_;
		private string lastPrint_;
		private string softLeft_, softRight_;

		public static Canvas GetInstance() { return instance_; }

		internal MyFormBase Form { get { return form_; } }

		public void SetSoftLabel(string left, string right, Image leftIcon, Image rightIcon)
		{
			softLeft_ = left;
			softRight_ = right;
		}

		/// <summary>One press of the keys in the mask during the next frame.</summary>
		public void KeyClick(int keyMask) { click_ |= keyMask; }

		public void SetForm(MyFormBase form) { form_ = form; }

		internal void Terminate() { terminate_ = true; }

		/// <summary>Frames the key of mask bit (1 &lt;&lt; (16 + i)) has been held, counting the current one; 0 = up.</summary>
		internal int Held(int i) { return held_[i]; }

		internal static int KeyCount { get { return KEY_NAMES.Length; } }

		internal static void PrintDialog(string title, string text)
		{
			Console.Out.Write("[dialog] " + title + ": " + (text ?? "").Replace("\n", "\\n") + "\n");
		}

		public void Run(MyFormBase form)
		{
			form_ = form;
			string line;
			while (!terminate_ && (line = Console.In.ReadLine()) != null) {
				RunLine(line);
				Print();
			}
			form_.Finish();
		}

		private void RunLine(string line)
		{
			string[] t = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int n = t.Length, count = 1, keys = 0;
			if (n > 0 && t[n - 1].Length > 1 && t[n - 1][0] == 'x' && int.TryParse(t[n - 1].Substring(1), out int c)) {
				count = c;
				n--;
			}
			if (n == 3 && t[0] == "TAP" && int.TryParse(t[1], out int x) && int.TryParse(t[2], out int y)) {
				Tap(x, y);
				n = 0;
			} else if (n == 1 && t[0] == "RESUME") {
				Console.Error.WriteLine("[host] resume");
				form_.Resume();
				n = 0;
			}
			for (int i = 0; i < n; i++) {
				int k = Array.IndexOf(KEY_NAMES, t[i]);
				if (k < 0) {
					Console.Error.WriteLine("[host] unknown input: " + t[i]);
				} else {
					keys |= 1 << (16 + k);
				}
			}
			for (int i = 0; i < count && !terminate_; i++) {
				Frame(keys);
			}
		}

		public void Tap(int x, int y)
		{
			GameView.TouchArea a = GameView.GetInstance().Hit(x, y);
			if (a == null) {
				Console.Error.WriteLine("[host] no touch area at " + x + "," + y);
				return;
			}
			form_.SetTouchValue(a.value_, a.value_ & 0xFFFF);
		}

		/// <summary>One frame with the keys of the mask held (also used by tests to drive the running form).</summary>
		public void Frame(int keys)
		{
			int click = click_;
			keys |= click;
			click_ = 0;
			// A click is a new press even right after another one.
			for (int i = 0; i < held_.Length; i++) {
				held_[i] = (click & (1 << (16 + i))) != 0 ? 1 : (keys & (1 << (16 + i))) != 0 ? held_[i] + 1 : 0;
			}
			frame_++;
			MyFormBase f = form_;
			GameView.GetInstance().ClearTouch();
			f.Process();
			Graphics g = new Graphics();
			f.Draw(g);
			last_ = g;
		}

		private void Print()
		{
			if (last_ == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (string r in last_.Records) {
				sb.Append(r).Append('\n');
			}
			if (softLeft_ != null || softRight_ != null) {
				sb.Append("soft [" + softLeft_ + "] [" + softRight_ + "]\n");
			}
			foreach (GameView.TouchArea a in GameView.GetInstance().Areas) {
				int v = form_.GetTouchValue(a.value_ & unchecked((int)0xFFFF0000), a.value_ & 0xFFFF);
				sb.Append("touch " + a.kind_ + " @" + a.x_ + "," + a.y_ + " " + a.w_ + "x" + a.h_ + " 0x" + a.value_.ToString("X") + " -> " + v + "\n");
			}
			string s = sb.ToString();
			if (s != lastPrint_) {
				lastPrint_ = s;
				Console.Out.Write("== frame " + frame_ + " ==\n" + s);
			}
		}
	}
}
