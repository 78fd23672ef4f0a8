// Stands in for the engine's drawing context: records the strings and images of one frame in draw order.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace kairo.unity.ui
{
	public class Graphics
	{
		private const int SCREEN_W = 240;
		private const int SCREEN_H = 240;
		private static readonly Regex MARKUP = new Regex("<co=[0-9A-Fa-f]*>|</co>");

		private readonly List<string> rec_ = new List<string>();
		private readonly Stack<Matrix> matrix_ = new Stack<Matrix>();
		private int color_;
		private int clipX_, clipY_, clipW_ = SCREEN_W, clipH_ = SCREEN_H;
		private Font font_ = new Font();
		private int renderMode_, renderSrc_, renderDst_;

		internal IList<string> Records { get { return rec_; } }

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF);
		}

		public void SetColor(int color) { color_ = color; }

		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }

		public void SetFont(Font font) { font_ = font; }

		// Font faces are not modelled: every face name (null = the current one) gives the current font.
		public Font GetFont(string face) { return font_; }

		public void SetClip(int x, int y, int w, int h)
		{
			int x2 = Math.Min(x + w, SCREEN_W), y2 = Math.Min(y + h, SCREEN_H);
			clipX_ = Math.Max(x, 0);
			clipY_ = Math.Max(y, 0);
			clipW_ = Math.Max(x2 - clipX_, 0);
			clipH_ = Math.Max(y2 - clipY_, 0);
		}

		public void ClearClip()
		{
			clipX_ = clipY_ = 0;
			clipW_ = SCREEN_W;
			clipH_ = SCREEN_H;
		}

		// Blending changes no printed line; the mode is kept as state only.
		public void SetRenderMode(int mode, int src, int dst)
		{
			renderMode_ = mode;
			renderSrc_ = src;
			renderDst_ = dst;
		}

		public void SetRenderMode() { SetRenderMode(0, 255, 0); }

		public void PushMatrix(Matrix m) { matrix_.Push(m); }

		public void PopMatrix() { matrix_.Pop(); }

		// Shapes are not printed.
		public void DrawLine(int x1, int y1, int x2, int y2) { }

		public void DrawRect(int x, int y, int w, int h) { }

		public void FillRect(int x, int y, int w, int h) { }

		/// <summary>Text with its baseline at y.</summary>
		public void DrawString(string s, int x, int y)
		{
			if (string.IsNullOrEmpty(s)) {
				return;
			}
			int w = font_.StringWidth(s), asc = font_.GetAscent();
			string scale = Transform(ref x, ref y, ref w, ref asc);
			if (Visible(x, y - asc, w, font_.GetHeight())) {
				rec_.Add("text \"" + s.Replace("\n", "\\n") + "\" @" + x + "," + y + scale);
			}
		}

		/// <summary>Text with markup (&lt;co=RRGGBB&gt;…&lt;/co&gt;, \n); y is the top of the first line, anchor 2 centres on x, 4 ends at x.</summary>
		public void DrawString2(string s, float x, float y, int anchor = 0)
		{
			string[] lines = MARKUP.Replace(s ?? "", "").Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				int w = font_.StringWidth(lines[i]);
				int lx = (int)x - ((anchor & 2) != 0 ? w / 2 : (anchor & 4) != 0 ? w : 0);
				DrawString(lines[i], lx, (int)y + font_.GetAscent() + i * (font_.GetHeight() + 4));
			}
		}

		public void DrawImage(Image img, int x, int y)
		{
			if (img != null) {
				AddImage(img, x, y, img.width_, img.height_, "");
			}
		}

		public void DrawImage(Image img, int x, int y, int sx, int sy, int w, int h)
		{
			if (img != null) {
				AddImage(img, x, y, w, h, " [" + sx + "," + sy + " " + w + "x" + h + "]");
			}
		}

		private void AddImage(Image img, int x, int y, int w, int h, string src)
		{
			string scale = Transform(ref x, ref y, ref w, ref h);
			if (Visible(x, y, w, h)) {
				rec_.Add("img " + img.setName_ + " " + img.index_ + " @" + x + "," + y + src + scale);
			}
		}

		// Applies the innermost pushed matrix (scale about a pivot relative to the draw position).
		private string Transform(ref int x, ref int y, ref int w, ref int h)
		{
			if (matrix_.Count == 0) {
				return "";
			}
			Matrix m = matrix_.Peek();
			x += (int)(m.cx_ * (1 - m.sx_));
			y += (int)(m.cy_ * (1 - m.sy_));
			w = (int)(w * m.sx_);
			h = (int)(h * m.sy_);
			return m.sx_ == 1f && m.sy_ == 1f ? "" : " scale " + (int)(m.sx_ * 100) + "%";
		}

		private bool Visible(int x, int y, int w, int h)
		{
			return x < clipX_ + clipW_ && x + w > clipX_ && y < clipY_ + clipH_ && y + h > clipY_;
		}
	}
}
