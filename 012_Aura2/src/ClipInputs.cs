/*
 * Wraps three path sets for clipping. The constructor builds a PathEdgeIndex over each input once,
 * so callers reuse those indexes. Only the outside-L0 set is also kept as raw paths.
 */
using Clipper2Lib;

internal sealed class ClipInputs
{
    private readonly PathsD _paths;
    private readonly PathEdgeIndex _primary;
    private readonly PathEdgeIndex _secondary;
    private readonly PathEdgeIndex _tertiary;

    internal ClipInputs(PathsD pathsAll, PathsD pathsOutsideL0, PathsD pathsCurrent)
    {
        // Only the second argument is stored as raw paths. The other two inputs are reachable only
        // through their edge indexes.
        _paths = pathsOutsideL0;

        _primary = new PathEdgeIndex(pathsAll);
        _secondary = new PathEdgeIndex(pathsOutsideL0);
        _tertiary = new PathEdgeIndex(pathsCurrent);
    }

    internal PathsD Paths => _paths;
    internal PathEdgeIndex Primary => _primary;
    internal PathEdgeIndex Secondary => _secondary;
    internal PathEdgeIndex Tertiary => _tertiary;
}
