// Placeholder: only makes the namespace mySystem.lib.audio exist (a game file imports it; nothing uses a type from it).
namespace mySystem.lib.audio
{
	public static class AudioPlaceholder
	{
	}
}
