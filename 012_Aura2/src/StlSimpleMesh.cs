/*
 * Creates an empty simple mesh by calling Initialize with all four flags false.
 */
using g3;

internal sealed class StlSimpleMesh : SimpleMesh
{
    internal StlSimpleMesh()
    {
        Initialize(false, false, false, false);
    }
}
