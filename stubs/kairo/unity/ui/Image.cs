// Stands in for the engine's image: a blank placeholder that knows its set, index and size; nothing is loaded.
namespace kairo.unity.ui
{
	public class Image
	{
		public readonly string setName_;
		public readonly int index_;
		public readonly int width_;
		public readonly int height_;

		public Image(string setName, int index, int width, int height)
		{
			setName_ = setName;
			index_ = index;
			width_ = width;
			height_ = height;
		}

		// Nothing is held, so there is nothing to release.
		public void Dispose() { }
	}
}
