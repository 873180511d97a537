using Clipper2Lib;

internal sealed class ClipInputs
{
    private readonly PathsD _paths;
    private readonly PathSegmentIndex _primary;
    private readonly PathSegmentIndex _secondary;
    private readonly PathSegmentIndex _tertiary;

    /// <summary>
    /// Only pathsOutsideL0 is kept as Paths; all three sets get their own segment index, built once
    /// here.
    /// </summary>
    internal ClipInputs(PathsD pathsAll, PathsD pathsOutsideL0, PathsD pathsCurrent)
    {
        _paths = pathsOutsideL0;

        _primary = new PathSegmentIndex(pathsAll);
        _secondary = new PathSegmentIndex(pathsOutsideL0);
        _tertiary = new PathSegmentIndex(pathsCurrent);
    }

    internal PathsD Paths => _paths;
    internal PathSegmentIndex Primary => _primary;
    internal PathSegmentIndex Secondary => _secondary;
    internal PathSegmentIndex Tertiary => _tertiary;
}
