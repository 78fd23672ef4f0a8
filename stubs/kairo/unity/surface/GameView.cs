// Stands in for the engine's game view: the screen size and the touch areas registered during the current frame.
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.surface
{
	public class GameView
	{
		internal sealed class TouchArea
		{
			internal int kind_, x_, y_, w_, h_, value_;
			internal TouchOption opt_;

			// An area without size covers the whole screen (a "tap anywhere").
			internal bool Holds(int x, int y)
			{
				if (w_ <= 0 || h_ <= 0) {
					return true;
				}
				int l = opt_ == null ? 0 : opt_.left_, r = opt_ == null ? 0 : opt_.right_;
				int t = opt_ == null ? 0 : opt_.top_, b = opt_ == null ? 0 : opt_.bottom_;
				return x >= x_ - l && x < x_ + w_ + r && y >= y_ - t && y < y_ + h_ + b;
			}
		}

		private static readonly GameView instance_ = new GameView();
		private readonly List<TouchArea> areas_ = new List<TouchArea>();

		public static GameView GetInstance() { return instance_; }

		public int GetGameWidth() { return 240; }

		public int GetGameHeight() { return 240; }

		/// <summary>Registers a touch area for this frame, in screen coordinates; a tap on it ends in form.SetTouchValue(value, value &amp; 0xFFFF).</summary>
		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value, TouchOption opt)
		{
			instance_.areas_.Add(new TouchArea { kind_ = kind, x_ = x, y_ = y, w_ = w, h_ = h, value_ = value, opt_ = opt });
		}

		internal IList<TouchArea> Areas { get { return areas_; } }

		internal void ClearTouch() { areas_.Clear(); }

		/// <summary>The last-registered area that holds (x, y), or null.</summary>
		internal TouchArea Hit(int x, int y)
		{
			for (int i = areas_.Count - 1; i >= 0; i--) {
				if (areas_[i].Holds(x, y)) {
					return areas_[i];
				}
			}
			return null;
		}

		/// <summary>The value of the last-registered area whose kind bits (high 16) and index (low 16) match, or -1.</summary>
		internal int FindValue(int type, int index)
		{
			for (int i = areas_.Count - 1; i >= 0; i--) {
				int v = areas_[i].value_;
				if ((v & unchecked((int)0xFFFF0000)) == (type & unchecked((int)0xFFFF0000)) && (v & 0xFFFF) == index) {
					return v;
				}
			}
			return -1;
		}
	}
}
