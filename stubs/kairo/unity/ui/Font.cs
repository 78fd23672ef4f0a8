// Stands in for the engine's font: a pixel size with fixed-width metrics (full-width glyphs = size, half-width = size/2).
namespace kairo.unity.ui
{
	public class Font
	{
		private readonly int size_;

		public Font() : this(12) { }

		public Font(int size) { size_ = size; }

		public int StringWidth(string s)
		{
			int w = 0;
			foreach (char c in s ?? "") {
				w += c < 0x100 || (c >= 0xFF61 && c <= 0xFF9F) ? size_ / 2 : size_;
			}
			return w;
		}

		public int GetHeight() { return size_; }

		internal int GetAscent() { return size_ - size_ / 6; }
	}
}
