/// <summary>
/// Declares an internal static class with no members, state or behavior.
/// </summary>
internal static class PointCountHelpers
{
}
