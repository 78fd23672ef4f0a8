// Stands in for the game library's frame counter: every "interval" ticks the pass count steps by one.
using java.io;
using mySystem.io;

namespace mySystem.lib.counter
{
	public class Counter
	{
		private int interval_;
		private int tick_;
		private int passCount_;
		private bool flag_;

		public Counter(int interval)
		{
			interval_ = interval;
		}

		/// <summary>One tick; the flag is true on the tick the pass count stepped.</summary>
		public void Count()
		{
			tick_++;
			flag_ = tick_ >= interval_;
			if (flag_)
			{
				tick_ = 0;
				passCount_++;
			}
		}

		/// <summary>One tick (as Count); the pass count wraps from past maxPass back to 0. flag is unused.</summary>
		public void CountTypePassCountLoop(bool flag, int maxPass)
		{
			Count();
			if (passCount_ > maxPass)
			{
				passCount_ = 0;
			}
		}

		/// <summary>One tick; the flag toggles every interval ticks and is returned (the blink phase).</summary>
		public bool BlinkCount()
		{
			tick_++;
			if (tick_ >= interval_)
			{
				tick_ = 0;
				passCount_++;
				flag_ = !flag_;
			}
			return flag_;
		}

		public bool GetFlag()
		{
			return flag_;
		}

		public int GetPassCount()
		{
			return passCount_;
		}

		public void SetPassCount(int n)
		{
			passCount_ = n;
		}

		public void SetInterval(int interval)
		{
			interval_ = interval;
		}

		public void Reset()
		{
			tick_ = 0;
			passCount_ = 0;
			flag_ = false;
		}

		public void Copy(Counter c)
		{
			interval_ = c.interval_;
			tick_ = c.tick_;
			passCount_ = c.passCount_;
			flag_ = c.flag_;
		}

		public void Save(DataOutputStream @out)
		{
			MyConnection.WriteInt(@out, interval_);
			MyConnection.WriteInt(@out, tick_);
			MyConnection.WriteInt(@out, passCount_);
			MyConnection.WriteInt(@out, flag_ ? 1 : 0);
		}

		public static Counter Load(DataInputStream @in)
		{
			Counter c = new Counter(MyConnection.ReadInt(@in));
			c.tick_ = MyConnection.ReadInt(@in);
			c.passCount_ = MyConnection.ReadInt(@in);
			c.flag_ = MyConnection.ReadInt(@in) != 0;
			return c;
		}
	}
}
