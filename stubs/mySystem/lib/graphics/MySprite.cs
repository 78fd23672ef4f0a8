// Stands in for the game library's sprite cell: image-set index, draw offset and source rectangle.
namespace mySystem.lib.graphics
{
	public class MySprite
	{
		public int imageID;
		public int x;
		public int y;
		public int srcX;
		public int srcY;
		public int w;
		public int h;

		public MySprite(int imageID, int x, int y, int srcX, int srcY, int w, int h)
		{
			this.imageID = imageID;
			this.x = x;
			this.y = y;
			this.srcX = srcX;
			this.srcY = srcY;
			this.w = w;
			this.h = h;
		}
	}
}
