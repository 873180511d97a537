// Helpers of SupportHelper.NodeProcessingTypes.cs (NodeChain, CollisionInfo, AvoidanceCache).

/// <summary>New tree paths of a given kind and capacity.</summary>
internal static class PathFactory6
{
    public static Aura2.EntityFiller.TreeGeometry.PathD Create(Aura2.EntityFiller.TreeGeometry.PathKind kind, int capacity) =>
        new Aura2.EntityFiller.TreeGeometry.PathD(kind, capacity);

    /// <summary>The form NodeChain and CollisionInfo call Create in.</summary>
    public static Aura2.EntityFiller.TreeGeometry.PathD cwyo(Aura2.EntityFiller.TreeGeometry.PathKind kind, int capacity) => Create(kind, capacity);
}

// Labelled stand-in for a scrambled helper (see HiddenMember in src/HiddenValues.cs): the call
// throws NotSupportedException naming the member.
internal static class LayerDataReader
{
    public static int cuns(Aura2.EntityFiller.SupportLayerData layer) => throw HiddenMember.Of("LayerDataReader.cuns");
}
