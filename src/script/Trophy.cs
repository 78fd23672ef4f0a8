namespace script
{
	/// <summary>
	/// A trophy (element of AppData.trophyList_, slot = publisher ID*3 + prize) and when it was won.
	/// </summary>
	public class Trophy
	{
		public int imgID_;
		/// <summary>Effect-script id reported when it is won.</summary>
		public int effectScr_;
		public int getYear_;
		public int getMonth_;
		public int getDate_;
		public int getCompany_;
	}
}
