// Placeholder: only makes the namespace kairo.unity.parser exist (a game file imports it; nothing uses a type from it).
namespace kairo.unity.parser
{
	public static class ParserPlaceholder
	{
	}
}
