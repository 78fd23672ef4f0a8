namespace script
{
	/// <summary>
	/// An assistant (element of AppData.assiData_; ID equals its index).
	/// </summary>
	public class AssistantData
	{
		public int ID;
		public string name = string.Empty;
		public string introduce = string.Empty;
		public int headID;
		public int bodyID;
		public int gender;
		/// <summary>Monthly pay (万円).</summary>
		public int pay_;
		/// <summary>planData_ index of the plan the assistant brings; 0 = none.</summary>
		public int havePlan_;
		/// <summary>[0] speed 0..150, [1] output ≥ 1.</summary>
		public int[] param_ = new int[2];
		public int[] maxParam = new int[2];
	}
}
