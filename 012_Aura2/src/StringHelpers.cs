/// <summary>
/// Declares an internal static class that has no members at all.
/// </summary>
internal static class StringHelpers
{
}
