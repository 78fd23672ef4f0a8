// Stands in for java.lang.Thread and java.lang.Runnable: Start runs Run() on a background thread.
using System.Threading;

namespace java.lang
{
	public interface JRunnable
	{
		void Run();
	}

	public class JThread
	{
		private readonly JRunnable runnable_;

		public JThread(JRunnable r)
		{
			runnable_ = r;
		}

		public void Start()
		{
			Thread t = new Thread(runnable_.Run);
			t.IsBackground = true;
			t.Start();
		}
	}
}
