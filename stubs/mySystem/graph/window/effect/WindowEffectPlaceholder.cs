// Placeholder: only makes the namespace mySystem.graph.window.effect exist (a game file imports it; nothing uses a type from it).
namespace mySystem.graph.window.effect
{
	public static class WindowEffectPlaceholder
	{
	}
}
