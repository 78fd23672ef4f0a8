// Placeholder: only makes the namespace mySystem.lib.awt.data exist (a game file imports it; nothing uses a type from it).
namespace mySystem.lib.awt.data
{
	public static class AwtDataPlaceholder
	{
	}
}
