// Stands in for the engine's sound player: every call succeeds and only changes this state; nothing is audible.
using System;

namespace mySystem.resource
{
	public class SoundManager
	{
		public const int VOL_MAX = 100;

		private int volBgm_ = VOL_MAX;
		private int lastSe_ = -1;
		private int replayChannel_ = -1;

		/// <summary>A settings volume step (0..10) as an engine volume (0..VOL_MAX).</summary>
		public static int ToVol(int setting) { return Math.Clamp(setting * VOL_MAX / 10, 0, VOL_MAX); }

		public void SetVolBgm(int vol) { volBgm_ = vol; }

		public void PlaySe(int id) { lastSe_ = id; }

		public void Replay(int channel) { replayChannel_ = channel; }
	}
}
