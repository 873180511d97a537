// Labelled stand-ins for the scrambled helper classes the SupportHelper pieces call (see
// HiddenMember in src/HiddenValues.cs): their names show nothing of what they compute, so each
// call throws NotSupportedException naming the member. Each returns dynamic so one stand-in shape
// serves every call site. The few whose callers show what they compute do that, typed.

/// <summary>AllPolygons "merges ... into one new collection" starting from it: a new empty Polygons.</summary>
internal static partial class Holder0542
{
    public static Aura2.Aura.Engine.Util.GeometryBasics.Polygons bzrg() => new Aura2.Aura.Engine.Util.GeometryBasics.Polygons();
}








internal static partial class Holder1632
{
    public static dynamic Apply(params object[] args) => throw HiddenMember.Of("Holder1632.Apply");
    public static dynamic Combine(params object[] args) => throw HiddenMember.Of("Holder1632.Combine");
    public static dynamic Merge(params object[] args) => throw HiddenMember.Of("Holder1632.Merge");
    public static dynamic Union(params object[] args) => throw HiddenMember.Of("Holder1632.Union");
    public static dynamic UnionPaths(params object[] args) => throw HiddenMember.Of("Holder1632.UnionPaths");
    public static dynamic bzzq(params object[] args) => throw HiddenMember.Of("Holder1632.bzzq");
}

internal static partial class Holder1872
{
    public static dynamic cabm(params object[] args) => throw HiddenMember.Of("Holder1872.cabm");
}

internal static partial class Holder1952
{
    public static dynamic ApplyBooleanArea(params object[] args) => throw HiddenMember.Of("Holder1952.ApplyBooleanArea");
}

internal static partial class Holder1982
{
    public static dynamic caci(params object[] args) => throw HiddenMember.Of("Holder1982.caci");
}



internal static partial class InstanceHolder3432
{
    public static dynamic czcy(params object[] args) => throw HiddenMember.Of("InstanceHolder3432.czcy");
}

internal static partial class InstanceHolder3492
{
    public static dynamic czdk(params object[] args) => throw HiddenMember.Of("InstanceHolder3492.czdk");
}

internal static partial class InstanceHolder3502
{
    public static dynamic czdm(params object[] args) => throw HiddenMember.Of("InstanceHolder3502.czdm");
}

internal static partial class InstanceHolder3512
{
    public static dynamic czdo(params object[] args) => throw HiddenMember.Of("InstanceHolder3512.czdo");
}

internal static partial class InstanceHolder3522
{
    public static dynamic czdq(params object[] args) => throw HiddenMember.Of("InstanceHolder3522.czdq");
}

internal static partial class InstanceHolder3532
{
    public static dynamic czds(params object[] args) => throw HiddenMember.Of("InstanceHolder3532.czds");
}

internal static partial class InstanceHolder3542
{
    public static dynamic czdu(params object[] args) => throw HiddenMember.Of("InstanceHolder3542.czdu");
}

internal static partial class InstanceHolder3612
{
    public static dynamic HasContent(params object[] args) => throw HiddenMember.Of("InstanceHolder3612.HasContent");
}

internal static partial class InstanceHolder3622
{
    public static dynamic IsValid(params object[] args) => throw HiddenMember.Of("InstanceHolder3622.IsValid");
}

internal static partial class InstanceHolder3632
{
    public static dynamic GetWeight(params object[] args) => throw HiddenMember.Of("InstanceHolder3632.GetWeight");
}

internal static partial class InstanceHolder3652
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("InstanceHolder3652.Get");
}

internal static partial class InstanceHolder3752
{
    public static dynamic czfk(params object[] args) => throw HiddenMember.Of("InstanceHolder3752.czfk");
    public static dynamic cznc(params object[] args) => throw HiddenMember.Of("InstanceHolder3752.cznc");
}

internal static partial class InstanceHolder3852
{
    public static dynamic Compute(params object[] args) => throw HiddenMember.Of("InstanceHolder3852.Compute");
}

internal static partial class InstanceHolder3972
{
    public static dynamic CreateConfig(params object[] args) => throw HiddenMember.Of("InstanceHolder3972.CreateConfig");
}

internal static partial class InstanceHolder4722
{
    public static dynamic GetValue(params object[] args) => throw HiddenMember.Of("InstanceHolder4722.GetValue");
}

internal static partial class InstanceHolder4762
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("InstanceHolder4762.Create");
    public static dynamic czne(params object[] args) => throw HiddenMember.Of("InstanceHolder4762.czne");
}

internal static partial class InstanceHolder4772
{
    public static dynamic czng(params object[] args) => throw HiddenMember.Of("InstanceHolder4772.czng");
}

internal static partial class InstanceHolder4782
{
    public static dynamic czni(params object[] args) => throw HiddenMember.Of("InstanceHolder4782.czni");
}

internal static partial class InstanceHolder4792
{
    public static dynamic GetValue(params object[] args) => throw HiddenMember.Of("InstanceHolder4792.GetValue");
    public static dynamic cznk(params object[] args) => throw HiddenMember.Of("InstanceHolder4792.cznk");
}

internal static partial class InstanceHolder4802
{
    public static dynamic cznm(params object[] args) => throw HiddenMember.Of("InstanceHolder4802.cznm");
}

internal static partial class InstanceHolder4812
{
    public static dynamic czno(params object[] args) => throw HiddenMember.Of("InstanceHolder4812.czno");
}

internal static partial class InstanceHolder4822
{
    public static dynamic Compute(params object[] args) => throw HiddenMember.Of("InstanceHolder4822.Compute");
}

internal static partial class InstanceHolder4832
{
    public static dynamic Compute(params object[] args) => throw HiddenMember.Of("InstanceHolder4832.Compute");
}

internal static partial class InstanceHolder4842
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("InstanceHolder4842.Create");
}

internal static partial class InstanceHolder4852
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("InstanceHolder4852.Create");
}

internal static partial class InstanceHolder4862
{
    public static dynamic Filter(params object[] args) => throw HiddenMember.Of("InstanceHolder4862.Filter");
}

internal static partial class InstanceHolder4872
{
    public static dynamic Map(params object[] args) => throw HiddenMember.Of("InstanceHolder4872.Map");
}

internal static partial class InstanceHolder4882
{
    public static dynamic Map(params object[] args) => throw HiddenMember.Of("InstanceHolder4882.Map");
}

internal static partial class InstanceHolder4922
{
    public static dynamic DetectAsync(params object[] args) => throw HiddenMember.Of("InstanceHolder4922.DetectAsync");
}

/// <summary>Its caller stops "if detection fails": the result's Success flag (its only flag).</summary>
internal static partial class InstanceHolder4932
{
    public static bool IsSuccessful(Aura2.EntityFiller.SupportHelper.OverhangDetectionResult result) => result.Success;
}

internal static partial class InstanceHolder517
{
    public static dynamic GetFilamentDiameter(params object[] args) => throw HiddenMember.Of("InstanceHolder517.GetFilamentDiameter");
}

internal static partial class InstanceHolder520
{
    public static dynamic CreateSettings(params object[] args) => throw HiddenMember.Of("InstanceHolder520.CreateSettings");
}

internal static partial class InstanceHolder521
{
    public static dynamic GetMachineBorder(params object[] args) => throw HiddenMember.Of("InstanceHolder521.GetMachineBorder");
}

internal static partial class InstanceHolder522
{
    public static dynamic CreateCache(params object[] args) => throw HiddenMember.Of("InstanceHolder522.CreateCache");
}

internal static partial class InstanceHolder523
{
    public static dynamic GetLayerOffset(params object[] args) => throw HiddenMember.Of("InstanceHolder523.GetLayerOffset");
}

internal static partial class InstanceHolder525
{
    public static dynamic Precalculate(params object[] args) => throw HiddenMember.Of("InstanceHolder525.Precalculate");
}

internal static partial class InstanceHolder527
{
    public static dynamic GenerateContactPoints(params object[] args) => throw HiddenMember.Of("InstanceHolder527.GenerateContactPoints");
}

internal static partial class InstanceHolder528
{
    public static dynamic GetNodes(params object[] args) => throw HiddenMember.Of("InstanceHolder528.GetNodes");
}

internal static partial class InstanceHolder529
{
    public static dynamic GetRoots(params object[] args) => throw HiddenMember.Of("InstanceHolder529.GetRoots");
}

internal static partial class InstanceHolder530
{
    public static dynamic DropNodes(params object[] args) => throw HiddenMember.Of("InstanceHolder530.DropNodes");
}

internal static partial class InstanceHolder531
{
    public static dynamic DrawCircles(params object[] args) => throw HiddenMember.Of("InstanceHolder531.DrawCircles");
}

internal static partial class InstanceHolder532
{
    public static dynamic ToLayerDictionary(params object[] args) => throw HiddenMember.Of("InstanceHolder532.ToLayerDictionary");
}

internal static partial class SingletonHolder0018
{
    public static dynamic SetExtrusions(params object[] args) => throw HiddenMember.Of("SingletonHolder0018.SetExtrusions");
}

internal static partial class SingletonHolder0028
{
    public static dynamic SetAlternateExtrusions(params object[] args) => throw HiddenMember.Of("SingletonHolder0028.SetAlternateExtrusions");
}

internal static partial class SingletonHolder0038
{
    public static dynamic SetAvoidCross(params object[] args) => throw HiddenMember.Of("SingletonHolder0038.SetAvoidCross");
}

internal static partial class SingletonHolder0048
{
    public static dynamic GetConsiderableAreaForPlanarApprox(params object[] args) => throw HiddenMember.Of("SingletonHolder0048.GetConsiderableAreaForPlanarApprox");
    public static dynamic cuwu(params object[] args) => throw HiddenMember.Of("SingletonHolder0048.cuwu");
}

internal static partial class SingletonHolder0058
{
    public static dynamic SetConsiderableArea(params object[] args) => throw HiddenMember.Of("SingletonHolder0058.SetConsiderableArea");
}

internal static partial class SingletonHolder0068
{
    public static dynamic HasClip(params object[] args) => throw HiddenMember.Of("SingletonHolder0068.HasClip");
    public static dynamic HasRange(params object[] args) => throw HiddenMember.Of("SingletonHolder0068.HasRange");
}

internal static partial class SingletonHolder0078
{
    public static dynamic GetClip(params object[] args) => throw HiddenMember.Of("SingletonHolder0078.GetClip");
    public static dynamic GetRangeOutline(params object[] args) => throw HiddenMember.Of("SingletonHolder0078.GetRangeOutline");
}

internal static partial class SingletonHolder0088
{
    public static dynamic CollectContactSlices(params object[] args) => throw HiddenMember.Of("SingletonHolder0088.CollectContactSlices");
}

internal static partial class SingletonHolder0098
{
    public static dynamic CollectOccupiedCells(params object[] args) => throw HiddenMember.Of("SingletonHolder0098.CollectOccupiedCells");
}

internal static partial class SingletonHolder0108
{
    public static dynamic BuildFillIndex(params object[] args) => throw HiddenMember.Of("SingletonHolder0108.BuildFillIndex");
}

/// <summary>Its callers loop over the Cell2 cells of a contact slice: ContactSliceInfo.SupportKeyList, its only list of cells.</summary>
internal static partial class SingletonHolder0118
{
    public static System.Collections.Generic.List<Aura2.EntityFiller.SupportHelper.Cell2> GetCells(Aura2.EntityFiller.SupportHelper.ContactSliceInfo slice) => slice.SupportKeyList;
    public static System.Collections.Generic.List<Aura2.EntityFiller.SupportHelper.Cell2> cuxi(Aura2.EntityFiller.SupportHelper.ContactSliceInfo slice) => slice.SupportKeyList;
}

internal static partial class SingletonHolder0128
{
    public static dynamic FindRegionGroup(params object[] args) => throw HiddenMember.Of("SingletonHolder0128.FindRegionGroup");
}

internal static partial class SingletonHolder0138
{
    public static dynamic IsAnchored(params object[] args) => throw HiddenMember.Of("SingletonHolder0138.IsAnchored");
    public static dynamic IsOptional(params object[] args) => throw HiddenMember.Of("SingletonHolder0138.IsOptional");
}

internal static partial class SingletonHolder0148
{
    public static dynamic GetKey(params object[] args) => throw HiddenMember.Of("SingletonHolder0148.GetKey");
}

internal static partial class SingletonHolder0158
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("SingletonHolder0158.Create");
}

internal static partial class SingletonHolder0168
{
    public static dynamic PairRegions(params object[] args) => throw HiddenMember.Of("SingletonHolder0168.PairRegions");
}

internal static partial class SingletonHolder0178
{
    public static dynamic FindRejectedKeys(params object[] args) => throw HiddenMember.Of("SingletonHolder0178.FindRejectedKeys");
}

internal static partial class SingletonHolder0188
{
    public static dynamic GetLayerIndex(params object[] args) => throw HiddenMember.Of("SingletonHolder0188.GetLayerIndex");
}

/// <summary>Its callers merge the result into a layer's contact areas and test it for overlap: ContactSliceInfo.SliceAreas, its only set of areas.</summary>
internal static partial class SingletonHolder0198
{
    public static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> GetContactArea(Aura2.EntityFiller.SupportHelper.ContactSliceInfo slice) => slice.SliceAreas;
}

/// <summary>Its callers keep the result as a new DualAreaLayers and fill it: a new, empty DualAreaLayers.</summary>
internal static partial class SingletonHolder0208
{
    public static Aura2.EntityFiller.SupportHelper.DualAreaLayers Create() => new Aura2.EntityFiller.SupportHelper.DualAreaLayers();
}

internal static partial class SingletonHolder0218
{
    public static dynamic SetPairedAreas(params object[] args) => throw HiddenMember.Of("SingletonHolder0218.SetPairedAreas");
}

internal static partial class SingletonHolder0228
{
    public static dynamic SetContactAreas(params object[] args) => throw HiddenMember.Of("SingletonHolder0228.SetContactAreas");
}

internal static partial class SingletonHolder0248
{
    public static dynamic cuyi(params object[] args) => throw HiddenMember.Of("SingletonHolder0248.cuyi");
}

internal static partial class SingletonHolder0268
{
    public static dynamic cuym(params object[] args) => throw HiddenMember.Of("SingletonHolder0268.cuym");
}

internal static partial class SingletonHolder0278
{
    public static dynamic cuyo(params object[] args) => throw HiddenMember.Of("SingletonHolder0278.cuyo");
}

internal static partial class SingletonHolder0288
{
    public static dynamic cuyq(params object[] args) => throw HiddenMember.Of("SingletonHolder0288.cuyq");
}

internal static partial class SingletonHolder0298
{
    public static dynamic cuys(params object[] args) => throw HiddenMember.Of("SingletonHolder0298.cuys");
}

internal static partial class SingletonHolder0317
{
    public static dynamic cuyw(params object[] args) => throw HiddenMember.Of("SingletonHolder0317.cuyw");
}

internal static partial class SingletonHolder0337
{
    public static dynamic Contains(params object[] args) => throw HiddenMember.Of("SingletonHolder0337.Contains");
    public static dynamic cuza(params object[] args) => throw HiddenMember.Of("SingletonHolder0337.cuza");
}

internal static partial class SingletonHolder0347
{
    public static dynamic GetOffset(params object[] args) => throw HiddenMember.Of("SingletonHolder0347.GetOffset");
    public static dynamic cuzc(params object[] args) => throw HiddenMember.Of("SingletonHolder0347.cuzc");
}

internal static partial class SingletonHolder0357
{
    public static dynamic GetNeighbours(params object[] args) => throw HiddenMember.Of("SingletonHolder0357.GetNeighbours");
    public static dynamic cuze(params object[] args) => throw HiddenMember.Of("SingletonHolder0357.cuze");
}

/// <summary>BuildRoute indexes the result by layer and then by cell to reach a Candidate: FillIndex.Layers, its only per-layer Candidate map.</summary>
internal static partial class SingletonHolder0377
{
    public static System.Collections.Generic.List<System.Collections.Generic.Dictionary<Aura2.EntityFiller.SupportHelper.Cell2, Aura2.EntityFiller.SupportHelper.Candidate>> GetCandidateLayers(Aura2.EntityFiller.SupportHelper.FillIndex index) => index.Layers;
}

internal static partial class SingletonHolder0397
{
    public static dynamic GetNode(params object[] args) => throw HiddenMember.Of("SingletonHolder0397.GetNode");
}

internal static partial class SingletonHolder0407
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("SingletonHolder0407.GetArea");
}

internal static partial class SingletonHolder0417
{
    public static dynamic Overlaps(params object[] args) => throw HiddenMember.Of("SingletonHolder0417.Overlaps");
}

/// <summary>BuildRoute looks up, per layer, the cell linked from a cell: FillIndex.Mappings, its only per-layer cell-to-cell map.</summary>
internal static partial class SingletonHolder0587
{
    public static System.Collections.Generic.List<System.Collections.Generic.Dictionary<Aura2.EntityFiller.SupportHelper.Cell2, Aura2.EntityFiller.SupportHelper.Cell2>> GetLinkLayers(Aura2.EntityFiller.SupportHelper.FillIndex index) => index.Mappings;
}

internal static partial class SingletonHolder0637
{
    public static dynamic Compare(params object[] args) => throw HiddenMember.Of("SingletonHolder0637.Compare");
}

/// <summary>BuildRoute "walks back through the Previous anchors" with it until there is none: Candidate.Key3, its only Anchor?.</summary>
internal static partial class SingletonHolder0647
{
    public static Aura2.EntityFiller.SupportHelper.Anchor? GetPrevious(Aura2.EntityFiller.SupportHelper.Candidate candidate) => candidate.Key3;
}

/// <summary>BuildRoute keys a layer's candidates by it: the anchor's cell, Anchor.Shape (its only Cell2).</summary>
internal static partial class SingletonHolder0657
{
    public static Aura2.EntityFiller.SupportHelper.Cell2 GetCell(ref Aura2.EntityFiller.SupportHelper.Anchor anchor) => anchor.Shape;
}

internal static partial class SingletonHolder0667
{
    public static dynamic GetLinkedCells(params object[] args) => throw HiddenMember.Of("SingletonHolder0667.GetLinkedCells");
}

internal static partial class SingletonHolder0677
{
    public static dynamic Measure(params object[] args) => throw HiddenMember.Of("SingletonHolder0677.Measure");
}

internal static partial class SingletonHolder0687
{
    public static dynamic IsBetter(params object[] args) => throw HiddenMember.Of("SingletonHolder0687.IsBetter");
}

/// <summary>BuildRoute reads an anchor's layer (and tags the lower node one layer down): Anchor.Layer.</summary>
internal static partial class SingletonHolder0697
{
    public static int GetLayer(ref Aura2.EntityFiller.SupportHelper.Anchor anchor) => anchor.Layer;
}

/// <summary>Its callers keep the result as a new RegionEntry and fill it: a new, empty RegionEntry.</summary>
internal static partial class SingletonHolder0707
{
    public static Aura2.EntityFiller.SupportHelper.RegionEntry Create() => new Aura2.EntityFiller.SupportHelper.RegionEntry();
}

internal static partial class SingletonHolder0717
{
    public static dynamic SetLayer(params object[] args) => throw HiddenMember.Of("SingletonHolder0717.SetLayer");
}

internal static partial class SingletonHolder0727
{
    public static dynamic SetNode(params object[] args) => throw HiddenMember.Of("SingletonHolder0727.SetNode");
}

internal static partial class SingletonHolder0737
{
    public static dynamic GetLowerNode(params object[] args) => throw HiddenMember.Of("SingletonHolder0737.GetLowerNode");
}

/// <summary>Its callers keep the result as a new KeyedRegionGroup and fill it: a new, empty KeyedRegionGroup.</summary>
internal static partial class SingletonHolder0747
{
    public static Aura2.EntityFiller.SupportHelper.KeyedRegionGroup Create() => new Aura2.EntityFiller.SupportHelper.KeyedRegionGroup();
}

internal static partial class SingletonHolder0757
{
    public static dynamic SetKey(params object[] args) => throw HiddenMember.Of("SingletonHolder0757.SetKey");
}

internal static partial class SingletonHolder0767
{
    public static dynamic SetCell(params object[] args) => throw HiddenMember.Of("SingletonHolder0767.SetCell");
}

internal static partial class SingletonHolder0777
{
    public static dynamic SetEntries(params object[] args) => throw HiddenMember.Of("SingletonHolder0777.SetEntries");
}

/// <summary>BuildRegion caches each cell's node in it and reads it back: FillRegion.KeyedAreaMap, its only cell-to-node map.</summary>
internal static partial class SingletonHolder0787
{
    public static System.Collections.Generic.Dictionary<Aura2.EntityFiller.SupportHelper.Cell2, Aura2.EntityFiller.SupportHelper.FillNode> GetNodes(Aura2.EntityFiller.SupportHelper.FillRegion region) => region.KeyedAreaMap;
}

/// <summary>BuildRegion remembers in it the "cells that failed before" and rejects them: FillRegion.ExcludedKeys (the other cell set is SupportKeys).</summary>
internal static partial class SingletonHolder0797
{
    public static System.Collections.Generic.HashSet<Aura2.EntityFiller.SupportHelper.Cell2> GetRejected(Aura2.EntityFiller.SupportHelper.FillRegion region) => region.ExcludedKeys;
}

internal static partial class SingletonHolder0807
{
    public static dynamic BuildCellArea(params object[] args) => throw HiddenMember.Of("SingletonHolder0807.BuildCellArea");
}

internal static partial class SingletonHolder0817
{
    public static dynamic GetSpacing(params object[] args) => throw HiddenMember.Of("SingletonHolder0817.GetSpacing");
}

internal static partial class SingletonHolder0827
{
    public static dynamic GetWidth(params object[] args) => throw HiddenMember.Of("SingletonHolder0827.GetWidth");
}

internal static partial class SingletonHolder0837
{
    public static dynamic GetTolerance(params object[] args) => throw HiddenMember.Of("SingletonHolder0837.GetTolerance");
}

internal static partial class SingletonHolder0847
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("SingletonHolder0847.Create");
}

internal static partial class SingletonHolder0857
{
    public static dynamic IsValid(params object[] args) => throw HiddenMember.Of("SingletonHolder0857.IsValid");
}

internal static partial class SingletonHolder0867
{
    public static dynamic GetHoles(params object[] args) => throw HiddenMember.Of("SingletonHolder0867.GetHoles");
}

/// <summary>Its callers keep the result as a new FillNode and fill it: a new, empty FillNode.</summary>
internal static partial class SingletonHolder0877
{
    public static Aura2.EntityFiller.SupportHelper.FillNode Create() => new Aura2.EntityFiller.SupportHelper.FillNode();
}

internal static partial class SingletonHolder0887
{
    public static dynamic SetCell(params object[] args) => throw HiddenMember.Of("SingletonHolder0887.SetCell");
}

internal static partial class SingletonHolder0897
{
    public static dynamic SetShells(params object[] args) => throw HiddenMember.Of("SingletonHolder0897.SetShells");
}

internal static partial class SingletonHolder0907
{
    public static dynamic SetHoles(params object[] args) => throw HiddenMember.Of("SingletonHolder0907.SetHoles");
}

/// <summary>BuildParts and CollectFlaggedIds loop over a route's RegionEntry list with it: KeyedRegionGroup.Regions, its only entry list.</summary>
internal static partial class SingletonHolder0917
{
    public static System.Collections.Generic.List<Aura2.EntityFiller.SupportHelper.RegionEntry> GetEntries(Aura2.EntityFiller.SupportHelper.KeyedRegionGroup group) => group.Regions;
}

/// <summary>BuildParts indexes the per-layer node maps with an entry's layer: RegionEntry.Index, the layer the node "came from".</summary>
internal static partial class SingletonHolder0927
{
    public static int GetLayer(Aura2.EntityFiller.SupportHelper.RegionEntry entry) => entry.Index;
}

/// <summary>BuildParts stores and reads an entry's FillNode with it: RegionEntry.Region, its only node.</summary>
internal static partial class SingletonHolder0937
{
    public static Aura2.EntityFiller.SupportHelper.FillNode GetNode(Aura2.EntityFiller.SupportHelper.RegionEntry entry) => entry.Region;
}

/// <summary>BuildParts keys a node by its cell: FillNode.Key, its only Cell2.</summary>
internal static partial class SingletonHolder0947
{
    public static Aura2.EntityFiller.SupportHelper.Cell2 GetCell(Aura2.EntityFiller.SupportHelper.FillNode node) => node.Key;
}

internal static partial class SingletonHolder0957
{
    public static dynamic GetShells(params object[] args) => throw HiddenMember.Of("SingletonHolder0957.GetShells");
}

internal static partial class SingletonHolder0967
{
    public static dynamic GetBaseArea(params object[] args) => throw HiddenMember.Of("SingletonHolder0967.GetBaseArea");
}

internal static partial class SingletonHolder0977
{
    public static dynamic IsEmpty(params object[] args) => throw HiddenMember.Of("SingletonHolder0977.IsEmpty");
}

/// <summary>Its callers keep the result as a new PairedAreaLayers and fill it: a new, empty PairedAreaLayers.</summary>
internal static partial class SingletonHolder0987
{
    public static Aura2.EntityFiller.SupportHelper.PairedAreaLayers Create() => new Aura2.EntityFiller.SupportHelper.PairedAreaLayers();
}

internal static partial class SingletonHolder0997
{
    public static dynamic SetShells(params object[] args) => throw HiddenMember.Of("SingletonHolder0997.SetShells");
}

internal static partial class SingletonHolder1007
{
    public static dynamic SetHoles(params object[] args) => throw HiddenMember.Of("SingletonHolder1007.SetHoles");
}

internal static partial class SingletonHolder1017
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("SingletonHolder1017.Create");
}

internal static partial class SingletonHolder1027
{
    public static dynamic GetUnion(params object[] args) => throw HiddenMember.Of("SingletonHolder1027.GetUnion");
}

/// <summary>CollectFlaggedIds looks a route's contact slice up by it in an int-keyed map and collects it as a flagged id: KeyedRegionGroup.Index, its only int.</summary>
internal static partial class SingletonHolder1037
{
    public static int GetId(Aura2.EntityFiller.SupportHelper.KeyedRegionGroup group) => group.Index;
}

internal static partial class SingletonHolder1307
{
    public static dynamic cvgm(params object[] args) => throw HiddenMember.Of("SingletonHolder1307.cvgm");
}

internal static partial class SingletonHolder1337
{
    public static dynamic cvgs(params object[] args) => throw HiddenMember.Of("SingletonHolder1337.cvgs");
}

/// <summary>SegmentGraph.SegmentLength returns it and the fibre and support callers keep it in long lengths: the segment's length in whole microns.</summary>
internal static partial class SingletonHolder1345
{
    public static long bygd(Aura2.Aura.Engine.Util.GeometryBasics.Segment segment) => segment.GetLength();
}

internal static partial class SingletonHolder1347
{
    public static dynamic cvgu(params object[] args) => throw HiddenMember.Of("SingletonHolder1347.cvgu");
}

internal static partial class SingletonHolder1377
{
    public static dynamic cvha(params object[] args) => throw HiddenMember.Of("SingletonHolder1377.cvha");
}

internal static partial class SingletonHolder1447
{
    public static dynamic cvho(params object[] args) => throw HiddenMember.Of("SingletonHolder1447.cvho");
}

internal static partial class SingletonHolder1457
{
    public static dynamic cvhq(params object[] args) => throw HiddenMember.Of("SingletonHolder1457.cvhq");
}

internal static partial class SingletonHolder1507
{
    public static dynamic cvia(params object[] args) => throw HiddenMember.Of("SingletonHolder1507.cvia");
}

internal static partial class SingletonHolder1537
{
    public static dynamic cvig(params object[] args) => throw HiddenMember.Of("SingletonHolder1537.cvig");
}

internal static partial class SingletonHolder1547
{
    public static dynamic cvii(params object[] args) => throw HiddenMember.Of("SingletonHolder1547.cvii");
}

internal static partial class SingletonHolder1667
{
    public static dynamic cvjg(params object[] args) => throw HiddenMember.Of("SingletonHolder1667.cvjg");
}

internal static partial class SingletonHolder1727
{
    public static dynamic cvjs(params object[] args) => throw HiddenMember.Of("SingletonHolder1727.cvjs");
}

internal static partial class SingletonHolder1737
{
    public static dynamic cvju(params object[] args) => throw HiddenMember.Of("SingletonHolder1737.cvju");
}

internal static partial class SingletonHolder1747
{
    public static dynamic cvjw(params object[] args) => throw HiddenMember.Of("SingletonHolder1747.cvjw");
}

internal static partial class SingletonHolder1757
{
    public static dynamic cvjy(params object[] args) => throw HiddenMember.Of("SingletonHolder1757.cvjy");
}

internal static partial class SingletonHolder1767
{
    public static dynamic cvka(params object[] args) => throw HiddenMember.Of("SingletonHolder1767.cvka");
}

internal static partial class SingletonHolder1777
{
    public static dynamic cvkc(params object[] args) => throw HiddenMember.Of("SingletonHolder1777.cvkc");
}

internal static partial class SingletonHolder1787
{
    public static dynamic cvke(params object[] args) => throw HiddenMember.Of("SingletonHolder1787.cvke");
}

internal static partial class SingletonHolder1797
{
    public static dynamic GetLowerBound(params object[] args) => throw HiddenMember.Of("SingletonHolder1797.GetLowerBound");
    public static dynamic GetValue(params object[] args) => throw HiddenMember.Of("SingletonHolder1797.GetValue");
    public static dynamic cvkg(params object[] args) => throw HiddenMember.Of("SingletonHolder1797.cvkg");
}

internal static partial class SingletonHolder1807
{
    public static dynamic cvki(params object[] args) => throw HiddenMember.Of("SingletonHolder1807.cvki");
}

internal static partial class SingletonHolder1817
{
    public static dynamic cvkk(params object[] args) => throw HiddenMember.Of("SingletonHolder1817.cvkk");
}

internal static partial class SingletonHolder1827
{
    public static dynamic cvkm(params object[] args) => throw HiddenMember.Of("SingletonHolder1827.cvkm");
}

internal static partial class SingletonHolder1837
{
    public static dynamic cvko(params object[] args) => throw HiddenMember.Of("SingletonHolder1837.cvko");
}

internal static partial class SingletonHolder1927
{
    public static dynamic GetFlag(params object[] args) => throw HiddenMember.Of("SingletonHolder1927.GetFlag");
}

/// <summary>
/// Union: its caller skips it "for small results, where there is nothing to merge"; Merge: "a
/// single region is not passed through Merge". Both take one set of islands: their union
/// (WallClipperD.UnionLegacy). FinalizeLayers and Invoke show nothing more and throw.
/// </summary>
internal static partial class SingletonHolder1957
{
    public static dynamic FinalizeLayers(params object[] args) => throw HiddenMember.Of("SingletonHolder1957.FinalizeLayers");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder1957.Invoke");
    public static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> Merge(System.Collections.Generic.IEnumerable<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> islands) => Union(islands);
    public static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> Union(System.Collections.Generic.IEnumerable<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> islands) =>
        Aura2.Aura.Engine.Util.GeometryBasics.WallClipperD.UnionLegacy(islands);
}

internal static partial class SingletonHolder1987
{
    public static dynamic SetRegionSupport(params object[] args) => throw HiddenMember.Of("SingletonHolder1987.SetRegionSupport");
}

internal static partial class SingletonHolder1997
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder1997.Invoke");
    public static dynamic Offset(params object[] args) => throw HiddenMember.Of("SingletonHolder1997.Offset");
    public static dynamic OffsetPolygons(params object[] args) => throw HiddenMember.Of("SingletonHolder1997.OffsetPolygons");
}

internal static partial class SingletonHolder2007
{
    public static dynamic Clip(params object[] args) => throw HiddenMember.Of("SingletonHolder2007.Clip");
    public static dynamic ClipBoolean(params object[] args) => throw HiddenMember.Of("SingletonHolder2007.ClipBoolean");
    public static dynamic Combine(params object[] args) => throw HiddenMember.Of("SingletonHolder2007.Combine");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2007.Invoke");
}

internal static partial class SingletonHolder2017
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2017.Invoke");
}

internal static partial class SingletonHolder2077
{
    public static dynamic GetValue(params object[] args) => throw HiddenMember.Of("SingletonHolder2077.GetValue");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2077.Invoke");
}

/// <summary>
/// The rest of SingletonHolder2087 (SupportHelper.PolygonCleaning.Members.cs: MmToScaled, ToScaled ...). Invoke:
/// SnapToGrid keeps it as the "scaledValue" of a value and of its 0.1 mm step; cvmm: a spacing read
/// from the tree config, as SupportHelper.TreeGeneration.cs does with ToScaled. Both are MmToScaled.
/// </summary>
internal static partial class SingletonHolder2087
{
    public static long Invoke(double valueMM) => MmToScaled(valueMM);
    public static long cvmm(double valueMM) => MmToScaled(valueMM);
}

internal static partial class SingletonHolder2137
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2137.Invoke");
}

/// <summary>Its callers test a path set for 0 paths and keep "how many obstacle paths were generated": the number of paths.</summary>
internal static partial class SingletonHolder2167
{
    public static int Count(Aura2.EntityFiller.TreeGeometry.PathsD paths) => paths.Count;
    public static int GetCount(Aura2.EntityFiller.TreeGeometry.PathsD paths) => paths.Count;
    public static int cvnc(Aura2.EntityFiller.TreeGeometry.PathsD paths) => paths.Count;
}

internal static partial class SingletonHolder2177
{
    public static dynamic Execute(params object[] args) => throw HiddenMember.Of("SingletonHolder2177.Execute");
}

internal static partial class SingletonHolder2187
{
    public static dynamic FinalizeRegions(params object[] args) => throw HiddenMember.Of("SingletonHolder2187.FinalizeRegions");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2187.Invoke");
    public static dynamic ToRegions(params object[] args) => throw HiddenMember.Of("SingletonHolder2187.ToRegions");
}

internal static partial class SingletonHolder2247
{
    public static dynamic IsEnabled(params object[] args) => throw HiddenMember.Of("SingletonHolder2247.IsEnabled");
}

internal static partial class SingletonHolder2257
{
    public static dynamic IsEnabled(params object[] args) => throw HiddenMember.Of("SingletonHolder2257.IsEnabled");
}

/// <summary>Every caller hands it a set of islands (List&lt;List&lt;List&lt;ScaledPoint&gt;&gt;&gt;, or new[] { island }) and keeps a tree PathsD: TreeGeometryConversion.FromIslands.</summary>
internal static partial class SingletonHolder2277
{
    public static Aura2.EntityFiller.TreeGeometry.PathsD FromNestedList(System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Aura2.Geometry.ScaledPoint>>> islands) =>
        Aura2.EntityFiller.TreeGeometry.TreeGeometryConversion.FromIslands(islands);
    public static Aura2.EntityFiller.TreeGeometry.PathsD Invoke(System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Aura2.Geometry.ScaledPoint>>> islands) => FromNestedList(islands);
    public static Aura2.EntityFiller.TreeGeometry.PathsD ToPathsD(System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Aura2.Geometry.ScaledPoint>>> islands) => FromNestedList(islands);
    public static Aura2.EntityFiller.TreeGeometry.PathsD cvny(System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Aura2.Geometry.ScaledPoint>>> islands) => FromNestedList(islands);
}

internal static partial class SingletonHolder2317
{
    public static dynamic InflatePaths(params object[] args) => throw HiddenMember.Of("SingletonHolder2317.InflatePaths");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2317.Invoke");
    public static dynamic cvog(params object[] args) => throw HiddenMember.Of("SingletonHolder2317.cvog");
}

internal static partial class SingletonHolder2337
{
    public static dynamic ConvertPolygonsToCollisionLayer(params object[] args) => throw HiddenMember.Of("SingletonHolder2337.ConvertPolygonsToCollisionLayer");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2337.Invoke");
    public static dynamic ToSafeList(params object[] args) => throw HiddenMember.Of("SingletonHolder2337.ToSafeList");
}

internal static partial class SingletonHolder2387
{
    public static dynamic ToPaths(params object[] args) => throw HiddenMember.Of("SingletonHolder2387.ToPaths");
}

internal static partial class SingletonHolder2397
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2397.Invoke");
}

internal static partial class SingletonHolder2407
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("SingletonHolder2407.GetArea");
}

internal static partial class SingletonHolder2597
{
    public static dynamic GetLayerHeight(params object[] args) => throw HiddenMember.Of("SingletonHolder2597.GetLayerHeight");
    public static dynamic GetValue(params object[] args) => throw HiddenMember.Of("SingletonHolder2597.GetValue");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder2597.Invoke");
}

internal static partial class SingletonHolder2677
{
    public static dynamic cvra(params object[] args) => throw HiddenMember.Of("SingletonHolder2677.cvra");
}

internal static partial class SingletonHolder2707
{
    public static dynamic cvrg(params object[] args) => throw HiddenMember.Of("SingletonHolder2707.cvrg");
}

internal static partial class SingletonHolder2725
{
    public static dynamic byqt(params object[] args) => throw HiddenMember.Of("SingletonHolder2725.byqt");
}

internal static partial class SingletonHolder2865
{
    public static dynamic Copy(params object[] args) => throw HiddenMember.Of("SingletonHolder2865.Copy");
    public static dynamic GroupPolygons(params object[] args) => throw HiddenMember.Of("SingletonHolder2865.GroupPolygons");
    public static dynamic ToAreaList(params object[] args) => throw HiddenMember.Of("SingletonHolder2865.ToAreaList");
    public static dynamic Wrap(params object[] args) => throw HiddenMember.Of("SingletonHolder2865.Wrap");
    public static dynamic byrv(params object[] args) => throw HiddenMember.Of("SingletonHolder2865.byrv");
}

internal static partial class SingletonHolder2987
{
    public static dynamic cvtk(params object[] args) => throw HiddenMember.Of("SingletonHolder2987.cvtk");
}

internal static partial class SingletonHolder3177
{
    public static dynamic cvuw(params object[] args) => throw HiddenMember.Of("SingletonHolder3177.cvuw");
}

internal static partial class SingletonHolder3247
{
    public static dynamic Area(params object[] args) => throw HiddenMember.Of("SingletonHolder3247.Area");
    public static dynamic cvvk(params object[] args) => throw HiddenMember.Of("SingletonHolder3247.cvvk");
}

internal static partial class SingletonHolder3287
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder3287.Invoke");
}

internal static partial class SingletonHolder3415
{
    public static dynamic GetMode(params object[] args) => throw HiddenMember.Of("SingletonHolder3415.GetMode");
}

internal static partial class SingletonHolder3417
{
    public static dynamic cvws(params object[] args) => throw HiddenMember.Of("SingletonHolder3417.cvws");
}

internal static partial class SingletonHolder3557
{
    public static dynamic cvxu(params object[] args) => throw HiddenMember.Of("SingletonHolder3557.cvxu");
}

internal static partial class SingletonHolder3567
{
    public static dynamic cvxw(params object[] args) => throw HiddenMember.Of("SingletonHolder3567.cvxw");
}

/// <summary>Its caller stops if detection "finds nothing" and takes the highest overhang layer from it: the result's OverhangRegions.</summary>
internal static partial class SingletonHolder3727
{
    public static System.Collections.Generic.List<Aura2.EntityFiller.OverhangRegion> GetOverhangs(Aura2.EntityFiller.SupportHelper.OverhangDetectionResult result) => result.OverhangRegions;
}

internal static partial class SingletonHolder3847
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder3847.Invoke");
}

internal static partial class SingletonHolder3867
{
    public static dynamic GetIslands(params object[] args) => throw HiddenMember.Of("SingletonHolder3867.GetIslands");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder3867.Invoke");
}

internal static partial class SingletonHolder3897
{
    public static dynamic cwak(params object[] args) => throw HiddenMember.Of("SingletonHolder3897.cwak");
}

/// <summary>SmoothNodes "reads from one copy and writes to another": a copy of the path.</summary>
internal static partial class SingletonHolder3937
{
    public static Aura2.EntityFiller.TreeGeometry.PathD CopyPath(Aura2.EntityFiller.TreeGeometry.PathD path) => new Aura2.EntityFiller.TreeGeometry.PathD(path);
}

internal static partial class SingletonHolder3977
{
    public static dynamic GetBasePerGroup(params object[] args) => throw HiddenMember.Of("SingletonHolder3977.GetBasePerGroup");
}

internal static partial class SingletonHolder4037
{
    public static dynamic GetDistance(params object[] args) => throw HiddenMember.Of("SingletonHolder4037.GetDistance");
}

internal static partial class SingletonHolder4057
{
    public static dynamic GetValue(params object[] args) => throw HiddenMember.Of("SingletonHolder4057.GetValue");
}

internal static partial class SingletonHolder4197
{
    public static dynamic cwcs(params object[] args) => throw HiddenMember.Of("SingletonHolder4197.cwcs");
}

/// <summary>IsValidPolygon takes its absolute value as a polygon's area in square scaled units (a 2 by 2 square gives 4).</summary>
internal static partial class SingletonHolder4235
{
    public static double Area(System.Collections.Generic.List<Aura2.Geometry.ScaledPoint> polygon) => Aura2.Aura.Engine.Util.GeometryBasics.WallClipperD.Area(polygon);
}

internal static partial class SingletonHolder4265
{
    public static dynamic bzcq(params object[] args) => throw HiddenMember.Of("SingletonHolder4265.bzcq");
}

internal static partial class SingletonHolder4275
{
    public static dynamic bzcs(params object[] args) => throw HiddenMember.Of("SingletonHolder4275.bzcs");
}

internal static partial class SingletonHolder4277
{
    public static dynamic GetClosestPoint(params object[] args) => throw HiddenMember.Of("SingletonHolder4277.GetClosestPoint");
}

internal static partial class SingletonHolder4297
{
    public static dynamic GetOffsetDistance(params object[] args) => throw HiddenMember.Of("SingletonHolder4297.GetOffsetDistance");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SingletonHolder4297.Invoke");
}

internal static partial class SingletonHolder4305
{
    public static dynamic bzcy(params object[] args) => throw HiddenMember.Of("SingletonHolder4305.bzcy");
}

internal static partial class SingletonHolder4307
{
    public static dynamic cwdo(params object[] args) => throw HiddenMember.Of("SingletonHolder4307.cwdo");
}

internal static partial class SingletonHolder4317
{
    public static dynamic cwdq(params object[] args) => throw HiddenMember.Of("SingletonHolder4317.cwdq");
}

internal static partial class SingletonHolder4327
{
    public static dynamic cwds(params object[] args) => throw HiddenMember.Of("SingletonHolder4327.cwds");
}

internal static partial class SingletonHolder4337
{
    public static dynamic cwdu(params object[] args) => throw HiddenMember.Of("SingletonHolder4337.cwdu");
}

internal static partial class SingletonHolder4347
{
    public static dynamic cwdw(params object[] args) => throw HiddenMember.Of("SingletonHolder4347.cwdw");
}

internal static partial class SingletonHolder4357
{
    public static dynamic cwdy(params object[] args) => throw HiddenMember.Of("SingletonHolder4357.cwdy");
}

internal static partial class SingletonHolder4367
{
    public static dynamic cwea(params object[] args) => throw HiddenMember.Of("SingletonHolder4367.cwea");
}

internal static partial class SingletonHolder4377
{
    public static dynamic cwec(params object[] args) => throw HiddenMember.Of("SingletonHolder4377.cwec");
}

internal static partial class SingletonHolder4387
{
    public static dynamic cwee(params object[] args) => throw HiddenMember.Of("SingletonHolder4387.cwee");
}

internal static partial class SingletonHolder4397
{
    public static dynamic cweg(params object[] args) => throw HiddenMember.Of("SingletonHolder4397.cweg");
}

internal static partial class SingletonHolder4427
{
    public static dynamic GetUpperBound(params object[] args) => throw HiddenMember.Of("SingletonHolder4427.GetUpperBound");
    public static dynamic GetValue(params object[] args) => throw HiddenMember.Of("SingletonHolder4427.GetValue");
}

/// <summary>Its callers keep the result as the node's position (a probe node copies it as its position): SupportNode.Position.</summary>
internal static partial class SingletonHolder5466
{
    public static Aura2.EntityFiller.SupportHelper.Point2D GetPosition(Aura2.EntityFiller.SupportHelper.SupportNode node) => node.Position;
    public static Aura2.EntityFiller.SupportHelper.Point2D Invoke(Aura2.EntityFiller.SupportHelper.SupportNode node) => node.Position;
}

internal static partial class SingletonHolder5622
{
    public static dynamic CollectNodes(params object[] args) => throw HiddenMember.Of("SingletonHolder5622.CollectNodes");

    /// <summary>Its callers store the result as a layer's own islands: a copy that shares no list with its source (PolygonHelper.Clone, as MicroLayerBase's SingletonHolder5622.Copy).</summary>
    public static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> Copy(System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> islands) =>
        Aura2.Aura.Engine.Util.GeometryBasics.PolygonHelper.Clone(islands);
}
