namespace script.quest
{
	/// <summary>
	/// What a publisher's magazine looks for when it adopts a one-shot of one type.
	/// </summary>
	public class Adopt
	{
		public int companyID_;
		/// <summary>2, 3 or 4 (from confidence 1, 2, 3).</summary>
		public int type_;
		/// <summary>Fan-layer ids the magazine targets.</summary>
		public int[] fanLayer_ = new int[0];
		/// <summary>Reward categories 1..3, one drawn at random.</summary>
		public int[] bonusList_ = new int[0];
	}
}
