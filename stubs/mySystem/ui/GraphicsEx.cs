// Stands in for the engine's drawing helpers: draws through Graphics shifted by the global offset and, while in use, the camera.
using kairo.unity.ui;
using mySystem.lib.graphics;

namespace mySystem.ui
{
	public static class GraphicsEx
	{
		// Anchors: 1 = left, 2 = centre (both axes inside a box), 4 = right, ANCHOR_WIDTH_CENTER = centre across the width only.
		public const int ANCHOR_WIDTH_CENTER = 8;

		public const int DEFAULT_COLOR_BLACK = 0x000000;
		public const int DEFAULT_COLOR_WHITE = 0xFFFFFF;
		public const int DEFAULT_COLOR_BLUE = 0x0000FF;
		public const int DEFAULT_COLOR_RED = 0xFF0000;
		public const int DEFAULT_CURSOR_COLOR = 0xFF8000;

		private static int offX_, offY_;
		private static Camera camera_;
		private static bool useCamera_;

		private static int DX { get { return offX_ - (useCamera_ && camera_ != null ? camera_.x : 0); } }

		private static int DY { get { return offY_ - (useCamera_ && camera_ != null ? camera_.y : 0); } }

		public static void SetCamera(Camera cam) { camera_ = cam; }

		public static void UseCamera() { useCamera_ = true; }

		public static void UnuseCamera() { useCamera_ = false; }

		public static void SetOffsetPos(int x, int y)
		{
			offX_ = x;
			offY_ = y;
		}

		public static int[] GetOffSetPos() { return new int[] { offX_, offY_ }; }

		public static int GetOffSetPosY() { return offY_; }

		/// <summary>The whole shift applied to *Ex draws (offset and camera).</summary>
		public static int getDrawOffsetPosX() { return DX; }

		public static int getDrawOffsetPosY() { return DY; }

		public static void SetClipEx(Graphics g, int x, int y, int w, int h) { g.SetClip(x + DX, y + DY, w, h); }

		public static void ClearClipEx(Graphics g) { g.ClearClip(); }

		public static void SetFontSize(Graphics g, int px) { g.SetFont(new Font(px)); }

		/// <summary>Added to a baseline y it gives the top y that Graphics.DrawString2 takes.</summary>
		public static int GetFontOffset(Graphics g) { return -g.GetFont(null).GetAscent(); }

		/// <summary>Top-left of a w×h box placed in an area by the anchor.</summary>
		public static int[] GetAnchorPos(int w, int h, int areaX, int areaY, int areaW, int areaH, int anchor)
		{
			int x = (anchor & (2 | ANCHOR_WIDTH_CENTER)) != 0 ? areaX + (areaW - w) / 2 : (anchor & 4) != 0 ? areaX + areaW - w : areaX;
			int y = (anchor & 2) != 0 ? areaY + (areaH - h) / 2 : areaY;
			return new int[] { x, y };
		}

		/// <summary>Text with its baseline at y.</summary>
		public static void DrawStringEx(Graphics g, string s, int x, int y) { g.DrawString(s, x + DX, y + DY); }

		public static void DrawStringEx(Graphics g, string s, int x, int y, int anchor) { DrawAnchorString(g, s, x, y, anchor); }

		/// <summary>Text whose left end (1), centre (2) or right end (4) is at x.</summary>
		public static void DrawAnchorString(Graphics g, string s, int x, int y, int anchor)
		{
			int w = g.GetFont(null).StringWidth(s);
			DrawStringEx(g, s, (anchor & (2 | ANCHOR_WIDTH_CENTER)) != 0 ? x - w / 2 : (anchor & 4) != 0 ? x - w : x, y);
		}

		/// <summary>Text placed in a box; y is the baseline unless the anchor centres vertically (2).</summary>
		public static void DrawAnchorString(Graphics g, string s, int x, int y, int w, int h, int anchor)
		{
			Font f = g.GetFont(null);
			int[] p = GetAnchorPos(f.StringWidth(s), f.GetHeight(), x, y, w, h, anchor);
			DrawStringEx(g, s, p[0], (anchor & 2) != 0 ? p[1] + f.GetAscent() : y);
		}

		// The outline and the shadow are not printed; the text is drawn once in the foreground colour.
		public static void DrawStringBoldEx(Graphics g, string s, int x, int y, int color, int outlineColor, int anchor)
		{
			g.SetColor(color);
			DrawAnchorString(g, s, x, y, anchor);
		}

		public static void DrawShadowString(Graphics g, string s, int x, int y) { DrawStringEx(g, s, x, y); }

		public static void DrawImageEx(Graphics g, Image img, int x, int y) { g.DrawImage(img, x + DX, y + DY); }

		public static void DrawImageEx(Graphics g, Image img, int x, int y, int sx, int sy, int w, int h)
		{
			g.DrawImage(img, x + DX, y + DY, sx, sy, w, h);
		}

		/// <summary>The sprite's source rectangle at (x + sp.x, y + sp.y).</summary>
		public static void DrawImageEx(Graphics g, Image img, MySprite sp, int x, int y)
		{
			g.DrawImage(img, x + sp.x + DX, y + sp.y + DY, sp.srcX, sp.srcY, sp.w, sp.h);
		}

		public static void DrawLineEx(Graphics g, int x1, int y1, int x2, int y2) { g.DrawLine(x1 + DX, y1 + DY, x2 + DX, y2 + DY); }

		public static void DrawRectEx(Graphics g, int x, int y, int w, int h) { g.DrawRect(x + DX, y + DY, w, h); }

		public static void FillRectEx(Graphics g, int x, int y, int w, int h) { g.FillRect(x + DX, y + DY, w, h); }

		// Rounded corners are not modelled: the outline is drawn as a rectangle.
		public static void DrawArcRect(Graphics g, int x, int y, int w, int h, int r) { DrawRectEx(g, x, y, w, h); }
	}
}
