// Stands in for the engine's image-set loader: blank images that know their set name, index and size; nothing is loaded.
using kairo.unity.ui;

namespace mySystem.resource
{
	public class ImageManager
	{
		private readonly Image[] img_;

		/// <summary>A set of count blank images of one size, printed as "img setName index".</summary>
		public ImageManager(string setName, int count, int width = 240, int height = 240)
		{
			img_ = new Image[count];
			for (int i = 0; i < count; i++) {
				img_[i] = new Image(setName, i, width, height);
			}
		}

		public Image GetImg(int index) { return img_[index]; }

		public Image[] GetImg() { return img_; }

		/// <summary>A blank image of set "data"; its size is read from a PNG or GIF header (0×0 otherwise).</summary>
		public static Image LoadImage(byte[] data)
		{
			int w = 0, h = 0;
			if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
				w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			} else if (data != null && data.Length >= 10 && data[0] == 'G' && data[1] == 'I' && data[2] == 'F') {
				w = data[6] | data[7] << 8;
				h = data[8] | data[9] << 8;
			}
			return new Image("data", -1, w, h);
		}
	}
}
