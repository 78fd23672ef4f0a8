// Placeholder: only makes the namespace mySystem.graph.window.item.event_ exist (a game file imports it; nothing uses a type from it).
namespace mySystem.graph.window.item.event_
{
	public static class WindowEventPlaceholder
	{
	}
}
