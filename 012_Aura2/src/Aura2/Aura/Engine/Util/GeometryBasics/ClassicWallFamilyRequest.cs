/*
 * Holds init-only settings for a wall family: a name, a wall count, ExtrusionWidthUM and
 * LineSpacingUM; Name defaults to empty rather than null.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public sealed class ClassicWallFamilyRequest
    {
        public string Name { get; init; } = string.Empty;
        public int WallCount { get; init; }
        public long ExtrusionWidthUM { get; init; }
        public long LineSpacingUM { get; init; }
    }
}
