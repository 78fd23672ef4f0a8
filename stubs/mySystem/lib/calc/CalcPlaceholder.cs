// Placeholder: only makes the namespace mySystem.lib.calc exist (a game file imports it; nothing uses a type from it).
namespace mySystem.lib.calc
{
	public static class CalcPlaceholder
	{
	}
}
