// Stands in for the engine's form (scene) base: the hooks the host loop calls on the running form.
using kairo.unity.surface;
using kairo.unity.ui;

namespace mySystem.graph.scene.base_
{
	public class MyFormBase
	{
		public virtual void Process() { }

		public virtual void Draw(Graphics g) { }

		public virtual bool Finish() { return true; }

		public virtual bool Resume() { return true; }

		/// <summary>The value of this frame's touch area of that kind (high 16 bits) and index (low 16 bits), or -1.</summary>
		public virtual int GetTouchValue(int type, int index) { return GameView.GetInstance().FindValue(type, index); }

		public virtual void SetTouchValue(int value, int index) { }
	}
}
