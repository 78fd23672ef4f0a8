// Placeholder: only makes the namespace kairo.unity.parser exist (a first-commit file imports it; nothing uses a type from it).
namespace kairo.unity.parser
{
	public static class ParserPlaceholder
	{
	}
}
