// Stands in for the engine's touch-area options: a mode and a margin that enlarges the hit box.
namespace kairo.unity.surface
{
	public class TouchOption
	{
		internal int mode_;
		internal int left_, right_, top_, bottom_;

		public static TouchOption Create() { return new TouchOption(); }

		public static TouchOption Create(int mode) { return new TouchOption { mode_ = mode }; }

		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			left_ = left;
			right_ = right;
			top_ = top;
			bottom_ = bottom;
			return this;
		}
	}
}
