// The factory PathLayer starts its path list from: an empty path list.
internal static partial class PathFactory2
{
    internal static Clipper2Lib.Paths64 CreatePaths() => new Clipper2Lib.Paths64();
}
