namespace script
{
	/// <summary>
	/// One kind of room object (element of AppData.objData_[defType][objType]).
	/// </summary>
	public class ObjectData
	{
		public string name = string.Empty;
		/// <summary>Current and default parameters.</summary>
		public int[] param = new int[0];
		public int[] defPram = new int[0];
		/// <summary>Level-up scripts; their count is the maximum level.</summary>
		public int[][] LvUpScr_ = new int[0][];
		public int Lv;
		/// <summary>itemDrawInfo row of an item (defType 2).</summary>
		public int imgID_;
		/// <summary>Balloon ids a character may say while watching it.</summary>
		public int[] touchWord = new int[0];
		/// <summary>Item-drop rules {countNeeded, chancePercent, itemId} and their progress counters.</summary>
		public int[][] eventScript = new int[0][];
		public int[] meterMaxCount_ = new int[0];
		/// <summary>AppData.dataList_ index of the per-watch effect rows.</summary>
		public int meterMaxEffect_;
		/// <summary>Completed watches of this kind.</summary>
		public int materMaxExpCount_;
	}
}
