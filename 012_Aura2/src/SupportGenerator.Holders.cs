// Labelled stand-ins for the scrambled helpers SupportGenerator.TreeNode2 calls (see HiddenMember
// in src/HiddenValues.cs): what they check or measure on a node is not shown, so each call throws
// NotSupportedException naming it.

internal static class TreeNodeChecks
{
    public static bool Evaluate(SupportGenerator.TreeNode2 node) => throw HiddenMember.Of("TreeNodeChecks.Evaluate");
}

internal static class TreeNodeMeasure
{
    public static double Evaluate(SupportGenerator.TreeNode2 node) => throw HiddenMember.Of("TreeNodeMeasure.Evaluate");
}

internal static class TreeNodeExtent
{
    public static double Evaluate(SupportGenerator.TreeNode2 node) => throw HiddenMember.Of("TreeNodeExtent.Evaluate");
}
