namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    /// <summary>One end of an infill path: the path's index and whether it is its left end.</summary>
    internal readonly record struct AreaPathKey(int Id, bool IsLeft);
}
