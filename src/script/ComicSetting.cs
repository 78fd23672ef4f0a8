using main;

namespace script
{
	/// <summary>
	/// The comic settings (genres) of one road and their levels (element of AppData.comSetting_).
	/// </summary>
	public class ComicSetting
	{
		public string[] settingName = new string[SoftConstants.SETTING_NUM];
		public int[] settingLv = new int[SoftConstants.SETTING_NUM];
		public int[] settingCreateNum = new int[SoftConstants.SETTING_NUM];
	}
}
