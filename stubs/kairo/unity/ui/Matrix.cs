// Stands in for the engine's 2-D transform: a scale about a pivot, pushed onto a Graphics.
namespace kairo.unity.ui
{
	public class Matrix
	{
		internal float sx_ = 1f, sy_ = 1f, cx_, cy_;

		public void SetScale(float sx, float sy, float cx, float cy)
		{
			sx_ = sx;
			sy_ = sy;
			cx_ = cx;
			cy_ = cy;
		}
	}
}
