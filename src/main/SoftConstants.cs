namespace main
{
	/// <summary>
	/// Build constants and the sizes of the game's fixed tables.
	/// </summary>
	public static class SoftConstants
	{
		/// <summary>Version number sent to the ranking CGIs.</summary>
		public const int VER_NUMBER = 100;

		/// <summary>Career roads: story, shoujo, gag.</summary>
		public const int ROAD_NUM = 3;
		/// <summary>Publishers over all roads (IDs 0..7).</summary>
		public const int PUBLISHER_NUM = 8;
		/// <summary>Three trophy slots per publisher (slot = ID*3).</summary>
		public const int TROPHY_NUM = PUBLISHER_NUM * 3;
		public const int SETTING_NUM = 4;
		public const int THEME_NUM = 6;
		public const int STAGE_NUM = 6;
		public const int PLAN_NUM = 8;
		public const int ASSI_NUM = 6;
		public const int GO_OUT_NUM = 4;
		public const int PROBLEM_NUM = 6;
		public const int SKILL_NUM = 6;
		/// <summary>Comic parameters: drawing, story, character, individuality, popularity.</summary>
		public const int PARAM_NUM = 5;
		/// <summary>Entries of a play-point (score) breakdown.</summary>
		public const int PLAY_POINT_NUM = 6;
		/// <summary>Object categories (RoomObject.defType 0..7) and kinds per category.</summary>
		public const int OBJ_DEF_NUM = 8;
		public const int OBJ_TYPE_NUM = 16;
		public const int STATE_NUM = 24;
		public const int SYSTEM_SETTING_NUM = 24;
		public const int DEBUG_FLAG_NUM = 44;
		/// <summary>Fixed-event ids 0..101.</summary>
		public const int FIXED_EVENT_NUM = 102;
	}
}
