// Stands in for the engine's kairo.unity.graph.Graph (tweening helpers).
using System;

namespace kairo.unity.graph
{
	public static class Graph
	{
		/// <summary>
		/// Value at frame t of a move from "from" to "to" over "duration" frames, clamped at both ends.
		/// mode is the ease-out strength in percent: 0 linear, 100 quadratic ease-out.
		/// </summary>
		public static int Easing(int from, int to, int duration, int t, int mode)
		{
			if (duration <= 0 || t >= duration)
			{
				return to;
			}
			if (t <= 0)
			{
				return from;
			}
			double p = (double)t / duration;
			double k = Math.Clamp(mode, 0, 100) / 100.0;
			double f = p + k * (p * (2 - p) - p);
			return from + (int)Math.Round((to - from) * f);
		}
	}
}
