// Stands in for the engine's map camera: the view position that GraphicsEx subtracts while the camera is in use.
namespace mySystem.lib.graphics
{
	public class Camera
	{
		public int x;
		public int y;

		public Camera(int x = 0, int y = 0)
		{
			this.x = x;
			this.y = y;
		}
	}
}
