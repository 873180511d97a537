/// <summary>
/// Holds a private character array, a private string array, and a table length of seven.
/// </summary>
internal static class StringTables
{
	private static readonly char[] characters;

	internal const int TableLength = 7;

	private static readonly string[] entries;
}
