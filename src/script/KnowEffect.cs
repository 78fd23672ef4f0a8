using System;
using resource;

namespace script
{
	/// <summary>
	/// A knowledge effect (element of AppData.knowEffect_) that can strike a serial chapter.
	/// </summary>
	public class KnowEffect
	{
		/// <summary>1 or 2 (fixed events 86 and 85).</summary>
		public int effectType_;

		/// <summary>Whether the effect applies to the comic's new chapter.</summary>
		public bool CheckExEffect(Comic com)
		{
			throw new NotImplementedException();
		}
	}
}
