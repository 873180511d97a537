// Labelled stand-ins for the helper classes the SupportHelper pieces call whose bodies are not in
// this repository: readers, getters, factories and numbered converters that the deobfuscation
// named from their call sites (see HiddenMember in src/HiddenValues.cs). Each call throws
// NotSupportedException naming the member; each returns dynamic so one stand-in shape serves
// every call site.

internal static partial class ActiveCacheAccessor
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("ActiveCacheAccessor.Get");
}

internal static partial class AngleCalculator2
{
    public static dynamic Compute(params object[] args) => throw HiddenMember.Of("AngleCalculator2.Compute");
}

internal static partial class ArcBuilderFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("ArcBuilderFactory.Create");
}

internal static partial class ArcCounter
{
    public static dynamic Count(params object[] args) => throw HiddenMember.Of("ArcCounter.Count");
}

internal static partial class ArcCursorFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("ArcCursorFactory.Create");
}

internal static partial class AreaCalculator2
{
    public static dynamic Compute(params object[] args) => throw HiddenMember.Of("AreaCalculator2.Compute");
}

internal static partial class AreaCalculator5
{
    public static dynamic CalculateArea(params object[] args) => throw HiddenMember.Of("AreaCalculator5.CalculateArea");
}

internal static partial class AreaFallbackProvider
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("AreaFallbackProvider.Get");
}

internal static partial class AreaFiller2
{
    public static dynamic Fill(params object[] args) => throw HiddenMember.Of("AreaFiller2.Fill");
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("AreaFiller2.Set");
    public static dynamic SetArea(params object[] args) => throw HiddenMember.Of("AreaFiller2.SetArea");
    public static dynamic culq(params object[] args) => throw HiddenMember.Of("AreaFiller2.culq");
}

internal static partial class AreaOffsetSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("AreaOffsetSetter.Set");
    public static dynamic SetArea(params object[] args) => throw HiddenMember.Of("AreaOffsetSetter.SetArea");
    public static dynamic cuei(params object[] args) => throw HiddenMember.Of("AreaOffsetSetter.cuei");
}

internal static partial class AreaOffsetter2
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("AreaOffsetter2.Set");
    public static dynamic cumu(params object[] args) => throw HiddenMember.Of("AreaOffsetter2.cumu");
}

internal static partial class AreaSetter
{
    public static dynamic cuks(params object[] args) => throw HiddenMember.Of("AreaSetter.cuks");
}

internal static partial class AreaSetter6
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("AreaSetter6.Set");
    public static dynamic cupk(params object[] args) => throw HiddenMember.Of("AreaSetter6.cupk");
}

internal static partial class AreaSetter7
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("AreaSetter7.Set");
    public static dynamic cupo(params object[] args) => throw HiddenMember.Of("AreaSetter7.cupo");
}

internal static partial class AreaSetter8
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("AreaSetter8.Set");
    public static dynamic SetArea(params object[] args) => throw HiddenMember.Of("AreaSetter8.SetArea");
    public static dynamic cuho(params object[] args) => throw HiddenMember.Of("AreaSetter8.cuho");
}

internal static partial class AreaSetter9
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("AreaSetter9.Set");
    public static dynamic SetArea(params object[] args) => throw HiddenMember.Of("AreaSetter9.SetArea");
    public static dynamic cuhm(params object[] args) => throw HiddenMember.Of("AreaSetter9.cuhm");
}

internal static partial class AreaSource4
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("AreaSource4.GetArea");
}

internal static partial class AreaSource5
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("AreaSource5.GetArea");
}

internal static partial class AreaSource6
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("AreaSource6.GetArea");
}

internal static partial class AreaTypeReader
{
    public static SupportGenerator.SupportKind GetAreaType(PathLayout layout) => throw HiddenMember.Of("AreaTypeReader.GetAreaType");
}

internal static partial class BoundaryPathsSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("BoundaryPathsSetter.Invoke");
}

internal static partial class BoundsAverageMotionWriter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("BoundsAverageMotionWriter.Set");
}

internal static partial class BoundsContactlessCountWriter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("BoundsContactlessCountWriter.Set");
}

internal static partial class BoundsDisabledCountWriter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("BoundsDisabledCountWriter.Set");
}

internal static partial class BoundsInfoFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("BoundsInfoFactory.Create");
}

internal static partial class BoundsWriter
{
    public static dynamic Write(params object[] args) => throw HiddenMember.Of("BoundsWriter.Write");
}

internal static partial class BundleFirstAreasSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("BundleFirstAreasSetter.Set");
}

internal static partial class BundleIndexSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("BundleIndexSetter.Set");
}

internal static partial class BundleSecondAreasSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("BundleSecondAreasSetter.Set");
}

internal static partial class CacheScopeFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("CacheScopeFactory.Create");
}

internal static partial class CellColumnsSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("CellColumnsSetter.Invoke");
}

internal static partial class CellRowsSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("CellRowsSetter.Invoke");
}

internal static partial class CellSizeSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("CellSizeSetter.Invoke");
}

internal static partial class ChildNodeGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("ChildNodeGetter.Get");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("ChildNodeGetter.Invoke");
}

internal static partial class ChildrenAccessor2
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("ChildrenAccessor2.Invoke");
}

internal static partial class ClipperOffsetCounter
{
    public static dynamic GetPaths(params object[] args) => throw HiddenMember.Of("ClipperOffsetCounter.GetPaths");
}

internal static partial class ClipperRunner3
{
    public static dynamic Run(params object[] args) => throw HiddenMember.Of("ClipperRunner3.Run");
}

internal static partial class CollisionContextFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("CollisionContextFactory.Create");
}

internal static partial class CollisionDirectionsReader
{
    public static dynamic GetDirections(params object[] args) => throw HiddenMember.Of("CollisionDirectionsReader.GetDirections");
}

internal static partial class CollisionDirectionsWriter
{
    public static dynamic SetDirections(params object[] args) => throw HiddenMember.Of("CollisionDirectionsWriter.SetDirections");
}

internal static partial class CollisionInfoFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("CollisionInfoFactory.Create");
}

internal static partial class CollisionPathReader
{
    public static dynamic GetPath(params object[] args) => throw HiddenMember.Of("CollisionPathReader.GetPath");
}

internal static partial class CollisionPathWriter
{
    public static dynamic SetPath(params object[] args) => throw HiddenMember.Of("CollisionPathWriter.SetPath");
}

internal static partial class CollisionRadiusCalculator
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("CollisionRadiusCalculator.Calculate");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("CollisionRadiusCalculator.Invoke");
}

internal static partial class CollisionValuesReader
{
    public static dynamic GetValues(params object[] args) => throw HiddenMember.Of("CollisionValuesReader.GetValues");
}

internal static partial class CollisionValuesWriter
{
    public static dynamic SetValues(params object[] args) => throw HiddenMember.Of("CollisionValuesWriter.SetValues");
}

internal static partial class ConfigAngleReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("ConfigAngleReader.Read");
}

internal static partial class ConfigBoolReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("ConfigBoolReader.Read");
}

internal static partial class ConfigClearanceReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("ConfigClearanceReader.Read");
}

internal static partial class ConfigDistanceReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("ConfigDistanceReader.Read");
}

internal static partial class ConfigFlagReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("ConfigFlagReader.Read");
}

internal static partial class ConfigFlagReader2
{
    public static dynamic IsEnabled(params object[] args) => throw HiddenMember.Of("ConfigFlagReader2.IsEnabled");
}

internal static partial class ConfigLayerFlagReader
{
    public static dynamic IsEnabled(params object[] args) => throw HiddenMember.Of("ConfigLayerFlagReader.IsEnabled");
}

internal static partial class ConfigLimitReader
{
    public static dynamic GetLimit(params object[] args) => throw HiddenMember.Of("ConfigLimitReader.GetLimit");
}

internal static partial class ConfigRadiusProvider
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("ConfigRadiusProvider.Invoke");
}

internal static partial class ConfigScaleReader
{
    public static dynamic GetScale(params object[] args) => throw HiddenMember.Of("ConfigScaleReader.GetScale");
}

internal static partial class ConfigStepReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("ConfigStepReader.Invoke");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("ConfigStepReader.Read");
}

internal static partial class ConfigValueReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("ConfigValueReader.Read");
}

internal static partial class ContourBuilder2
{
    public static dynamic Build(params object[] args) => throw HiddenMember.Of("ContourBuilder2.Build");
}

internal static partial class DepthWriter
{
    public static dynamic Write(params object[] args) => throw HiddenMember.Of("DepthWriter.Write");
}

internal static partial class DistanceCalculator1
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("DistanceCalculator1.Get");
}

internal static partial class DistanceCalculator2
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("DistanceCalculator2.Get");
}

internal static partial class DistanceCalculator3
{
    public static dynamic Distance(params object[] args) => throw HiddenMember.Of("DistanceCalculator3.Distance");
}

internal static partial class EdgeCrossingKeyReader
{
    public static double GetKey(ref Aura2.EntityFiller.SupportHelper.Crossing crossing) => throw HiddenMember.Of("EdgeCrossingKeyReader.GetKey");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("EdgeCrossingKeyReader.Invoke");
}

internal static partial class EdgeWeightReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("EdgeWeightReader.Invoke");
}

internal static partial class EdgeXReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("EdgeXReader.Invoke");
}

internal static partial class EdgeYReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("EdgeYReader.Invoke");
}

internal static partial class ExPolygonOffsetter2
{
    public static dynamic OffsetExPolygons(params object[] args) => throw HiddenMember.Of("ExPolygonOffsetter2.OffsetExPolygons");
}

internal static partial class ExtentCalculator
{
    public static dynamic Compute(params object[] args) => throw HiddenMember.Of("ExtentCalculator.Compute");
    public static dynamic cgeg(params object[] args) => throw HiddenMember.Of("ExtentCalculator.cgeg");
}

internal static partial class FloorSetter
{
    public static dynamic SetFloor(params object[] args) => throw HiddenMember.Of("FloorSetter.SetFloor");
}

internal static partial class GenerationModeReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("GenerationModeReader.Get");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("GenerationModeReader.Read");
}

internal static partial class HeightCalculator
{
    public static dynamic cuhg(params object[] args) => throw HiddenMember.Of("HeightCalculator.cuhg");
}

internal static partial class HoleWriter
{
    public static dynamic Write(params object[] args) => throw HiddenMember.Of("HoleWriter.Write");
}

internal static partial class LayerAnchorsAccessor
{
    public static dynamic GetActiveAnchors(params object[] args) => throw HiddenMember.Of("LayerAnchorsAccessor.GetActiveAnchors");
}

internal static partial class LayerBundleFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("LayerBundleFactory.Create");
}

internal static partial class LayerCandidatesAccessor
{
    public static dynamic GetCandidates(params object[] args) => throw HiddenMember.Of("LayerCandidatesAccessor.GetCandidates");
}

internal static partial class LayerContactAccessor
{
    public static dynamic GetContacts(params object[] args) => throw HiddenMember.Of("LayerContactAccessor.GetContacts");
}

internal static partial class LayerCountReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("LayerCountReader.Get");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("LayerCountReader.Read");
    public static dynamic ctty(params object[] args) => throw HiddenMember.Of("LayerCountReader.ctty");
}

internal static partial class LayerCountReader2
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("LayerCountReader2.Get");
    public static dynamic GetCount(params object[] args) => throw HiddenMember.Of("LayerCountReader2.GetCount");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("LayerCountReader2.Read");
    public static dynamic ctvm(params object[] args) => throw HiddenMember.Of("LayerCountReader2.ctvm");
}

internal static partial class LayerCounter
{
    public static dynamic GetCollisionLayers(params object[] args) => throw HiddenMember.Of("LayerCounter.GetCollisionLayers");
}

internal static partial class LayerDataReader
{
    public static dynamic GetIndex(params object[] args) => throw HiddenMember.Of("LayerDataReader.GetIndex");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("LayerDataReader.Read");
    public static dynamic cuns(params object[] args) => throw HiddenMember.Of("LayerDataReader.cuns");
}

internal static partial class LayerFlagWriter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("LayerFlagWriter.Set");
}

internal static partial class LayerGeometryAccessor
{
    public static dynamic GetGeometry(params object[] args) => throw HiddenMember.Of("LayerGeometryAccessor.GetGeometry");
}

internal static partial class LayerGhostAccessor
{
    public static dynamic GetGhostLike(params object[] args) => throw HiddenMember.Of("LayerGhostAccessor.GetGhostLike");
}

internal static partial class LayerIndexCalculator
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("LayerIndexCalculator.Calculate");
}

internal static partial class LayerIndexReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("LayerIndexReader.Invoke");
}

internal static partial class LayerIndexSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("LayerIndexSetter.Set");
}

internal static partial class LayerIslandReader
{
    public static dynamic GetIslands(params object[] args) => throw HiddenMember.Of("LayerIslandReader.GetIslands");
}

internal static partial class LayerOffsetReader
{
    public static dynamic GetOffset(params object[] args) => throw HiddenMember.Of("LayerOffsetReader.GetOffset");
}

internal static partial class LayerPathReader
{
    public static dynamic GetPaths(params object[] args) => throw HiddenMember.Of("LayerPathReader.GetPaths");
}

internal static partial class LayerPathSource2
{
    public static dynamic GetAreas(params object[] args) => throw HiddenMember.Of("LayerPathSource2.GetAreas");
}

internal static partial class LayerPointsGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("LayerPointsGetter.Get");
}

internal static partial class LayerRangeCalculator
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("LayerRangeCalculator.Calculate");
}

internal static partial class LayerRegionSupportAccessor
{
    public static dynamic GetRegionSupport(params object[] args) => throw HiddenMember.Of("LayerRegionSupportAccessor.GetRegionSupport");
}

internal static partial class LayerRemainingAccessor
{
    public static dynamic GetRemaining(params object[] args) => throw HiddenMember.Of("LayerRemainingAccessor.GetRemaining");
}

internal static partial class LayerTypeSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("LayerTypeSetter.Set");
}

internal static partial class LayerValueCalculator
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("LayerValueCalculator.Calculate");
}



internal static partial class MaskSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("MaskSetter.Invoke");
}

internal static partial class MaxLayerWriter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("MaxLayerWriter.Set");
}

internal static partial class MaxLayerWriter2
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("MaxLayerWriter2.Set");
}

internal static partial class MicroLayerFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("MicroLayerFactory.Create");
}

internal static partial class MotionLimitReader
{
    public static dynamic GetLimit(params object[] args) => throw HiddenMember.Of("MotionLimitReader.GetLimit");
}

internal static partial class NodeContactsReader
{
    public static dynamic GetContacts(params object[] args) => throw HiddenMember.Of("NodeContactsReader.GetContacts");
}

internal static partial class NodeContourReader
{
    public static dynamic GetContour(params object[] args) => throw HiddenMember.Of("NodeContourReader.GetContour");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeContourReader.Read");
}

internal static partial class NodeCountReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeCountReader.Read");
}

internal static partial class NodeDepthCalculator
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("NodeDepthCalculator.Calculate");
    public static dynamic GetDepth(params object[] args) => throw HiddenMember.Of("NodeDepthCalculator.GetDepth");
}

internal static partial class NodeDepthOffsetReader
{
    public static dynamic GetDepthOffset(params object[] args) => throw HiddenMember.Of("NodeDepthOffsetReader.GetDepthOffset");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeDepthOffsetReader.Read");
}

internal static partial class NodeDisabledReader
{
    public static dynamic IsDisabled(params object[] args) => throw HiddenMember.Of("NodeDisabledReader.IsDisabled");
}

internal static partial class NodeDisabledWriter
{
    public static dynamic SetDisabled(params object[] args) => throw HiddenMember.Of("NodeDisabledWriter.SetDisabled");
}

internal static partial class NodeDistanceReader
{
    public static dynamic GetDistance(params object[] args) => throw HiddenMember.Of("NodeDistanceReader.GetDistance");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeDistanceReader.Read");
}

internal static partial class NodeFactory2
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("NodeFactory2.Create");
}

internal static partial class NodeFlagReader
{
    public static dynamic GetFlag(params object[] args) => throw HiddenMember.Of("NodeFlagReader.GetFlag");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeFlagReader.Read");
    public static dynamic ReadFlag(params object[] args) => throw HiddenMember.Of("NodeFlagReader.ReadFlag");
}

internal static partial class NodeFlagSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("NodeFlagSetter.Invoke");
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("NodeFlagSetter.Set");
}

internal static partial class NodeFlagWriter
{
    public static dynamic SetFlag(params object[] args) => throw HiddenMember.Of("NodeFlagWriter.SetFlag");
}

internal static partial class NodeHeightSetter2
{
    public static dynamic SetHeight(params object[] args) => throw HiddenMember.Of("NodeHeightSetter2.SetHeight");
}

internal static partial class NodeLayerReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeLayerReader.Read");
}

internal static partial class NodeListAccessor
{
    public static dynamic GetValues(params object[] args) => throw HiddenMember.Of("NodeListAccessor.GetValues");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("NodeListAccessor.Invoke");
}

internal static partial class NodeMovementReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeMovementReader.Read");
}

internal static partial class NodePositionSetter
{
    public static dynamic SetPosition(params object[] args) => throw HiddenMember.Of("NodePositionSetter.SetPosition");
}

internal static partial class NodeRadiusReader
{
    public static dynamic GetRadius(params object[] args) => throw HiddenMember.Of("NodeRadiusReader.GetRadius");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeRadiusReader.Read");
}

internal static partial class NodeRadiusReader2
{
    public static dynamic GetRadius(params object[] args) => throw HiddenMember.Of("NodeRadiusReader2.GetRadius");
}

internal static partial class NodeRadiusSetter
{
    public static dynamic SetRadius(params object[] args) => throw HiddenMember.Of("NodeRadiusSetter.SetRadius");
}

internal static partial class NodeScaleCalculator
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("NodeScaleCalculator.Calculate");
}

internal static partial class NodeShapeReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeShapeReader.Read");
}

internal static partial class NodeSpacingReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("NodeSpacingReader.Invoke");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeSpacingReader.Read");
}

internal static partial class NodeTypeReader
{
    public static dynamic GetNodeType(params object[] args) => throw HiddenMember.Of("NodeTypeReader.GetNodeType");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("NodeTypeReader.Invoke");
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("NodeTypeReader.Read");
}

internal static partial class NodeVolumeFlagSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("NodeVolumeFlagSetter.Set");
}

internal static partial class OffsetArcToleranceSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("OffsetArcToleranceSetter.Invoke");
}

internal static partial class OffsetDeltaSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("OffsetDeltaSetter.Invoke");
}

internal static partial class OffsetMiterSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("OffsetMiterSetter.Invoke");
}

internal static partial class OffsetSettingsFactory
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("OffsetSettingsFactory.Invoke");
}

internal static partial class OffsetWidthSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("OffsetWidthSetter.Invoke");
}

internal static partial class OffsetXSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("OffsetXSetter.Invoke");
}

internal static partial class OffsetYSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("OffsetYSetter.Invoke");
}

internal static partial class OutlineWriter
{
    public static dynamic Write(params object[] args) => throw HiddenMember.Of("OutlineWriter.Write");
}

internal static partial class ParentNodeGetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("ParentNodeGetter.Invoke");
}

internal static partial class PartAreaReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("PartAreaReader.Get");
}

internal static partial class PartCandidatesAccessor
{
    public static dynamic SetCandidates(params object[] args) => throw HiddenMember.Of("PartCandidatesAccessor.SetCandidates");
}

internal static partial class PartContactAccessor
{
    public static dynamic SetContacts(params object[] args) => throw HiddenMember.Of("PartContactAccessor.SetContacts");
}

internal static partial class PartExtraAreaReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("PartExtraAreaReader.Get");
}

internal static partial class PartLimitReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("PartLimitReader.Get");
}

internal static partial class PartShellAccessor
{
    public static dynamic GetShell(params object[] args) => throw HiddenMember.Of("PartShellAccessor.GetShell");
}

internal static partial class PartShellAnchorFlagAccessor
{
    public static dynamic SetHasShellAnchors(params object[] args) => throw HiddenMember.Of("PartShellAnchorFlagAccessor.SetHasShellAnchors");
}

internal static partial class PartShellAnchorsAccessor
{
    public static dynamic GetShellAnchors(params object[] args) => throw HiddenMember.Of("PartShellAnchorsAccessor.GetShellAnchors");
}

internal static partial class PathBoundsCalculator
{
    public static dynamic Compute(params object[] args) => throw HiddenMember.Of("PathBoundsCalculator.Compute");
}

internal static partial class PathBoundsReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("PathBoundsReader.Read");
    public static dynamic ToTree(params object[] args) => throw HiddenMember.Of("PathBoundsReader.ToTree");
    public static dynamic ctti(params object[] args) => throw HiddenMember.Of("PathBoundsReader.ctti");
}

internal static partial class PathClipper2
{
    public static dynamic TryMove(params object[] args) => throw HiddenMember.Of("PathClipper2.TryMove");
}

internal static partial class PathConverter3
{
    public static dynamic ToPaths(params object[] args) => throw HiddenMember.Of("PathConverter3.ToPaths");
    public static dynamic ToPaths64(params object[] args) => throw HiddenMember.Of("PathConverter3.ToPaths64");
    public static dynamic cttg(params object[] args) => throw HiddenMember.Of("PathConverter3.cttg");
}

internal static partial class PathCopier4
{
    public static dynamic DeepCloneLayer(params object[] args) => throw HiddenMember.Of("PathCopier4.DeepCloneLayer");
}

internal static partial class PathCountGetter
{
    public static dynamic GetCount(params object[] args) => throw HiddenMember.Of("PathCountGetter.GetCount");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathCountGetter.Invoke");
}

internal static partial class PathCursorFactory
{
    public static dynamic GetBuilder(params object[] args) => throw HiddenMember.Of("PathCursorFactory.GetBuilder");
}

internal static partial class PathCursorWriter
{
    public static dynamic SetPoint(params object[] args) => throw HiddenMember.Of("PathCursorWriter.SetPoint");
}

internal static partial class PathEmitter2
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathEmitter2.Invoke");
}

internal static partial class PathFactory4
{
    public static dynamic CreateEmpty(params object[] args) => throw HiddenMember.Of("PathFactory4.CreateEmpty");
}

internal static partial class PathFactory5
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathFactory5.Invoke");
}

internal static partial class PathFactory6
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("PathFactory6.Create");
    public static dynamic cwyo(params object[] args) => throw HiddenMember.Of("PathFactory6.cwyo");
}

internal static partial class PathInflater5
{
    public static dynamic Inflate(params object[] args) => throw HiddenMember.Of("PathInflater5.Inflate");
}

internal static partial class PathIntersector3
{
    public static dynamic Intersect(params object[] args) => throw HiddenMember.Of("PathIntersector3.Intersect");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathIntersector3.Invoke");
}

internal static partial class PathItemsAccessor
{
    public static dynamic GetNodes(params object[] args) => throw HiddenMember.Of("PathItemsAccessor.GetNodes");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathItemsAccessor.Invoke");
}

internal static partial class PathListFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("PathListFactory.Create");
    public static dynamic ToPaths64(params object[] args) => throw HiddenMember.Of("PathListFactory.ToPaths64");
}

internal static partial class PathOffsetter4
{
    public static dynamic Offset(params object[] args) => throw HiddenMember.Of("PathOffsetter4.Offset");
}

internal static partial class PathPointReader
{
    public static dynamic GetPoint(params object[] args) => throw HiddenMember.Of("PathPointReader.GetPoint");
}

internal static partial class PathPointWriter
{
    public static dynamic SetPoint(params object[] args) => throw HiddenMember.Of("PathPointWriter.SetPoint");
}

internal static partial class PathPointsAccessor
{
    public static dynamic GetPath(params object[] args) => throw HiddenMember.Of("PathPointsAccessor.GetPath");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathPointsAccessor.Invoke");
}

internal static partial class PathScaleReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("PathScaleReader.Get");
}

internal static partial class PathSimplifier5
{
    public static dynamic Simplify(params object[] args) => throw HiddenMember.Of("PathSimplifier5.Simplify");
}

internal static partial class PathSimplifier6
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathSimplifier6.Invoke");
}

internal static partial class PathStretchReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("PathStretchReader.Get");
}

internal static partial class PathUnion2
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathUnion2.Invoke");
}

internal static partial class PathWidthGetter
{
    public static dynamic GetWidth(params object[] args) => throw HiddenMember.Of("PathWidthGetter.GetWidth");
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathWidthGetter.Invoke");
}

internal static partial class PathWidthSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PathWidthSetter.Invoke");
}

internal static partial class PieceDepthSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceDepthSetter.Set");
}

internal static partial class PieceHeightSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceHeightSetter.Set");
}

internal static partial class PieceIndexSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceIndexSetter.Set");
}

internal static partial class PieceInnerAreasSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceInnerAreasSetter.Set");
}

internal static partial class PieceInnerNodesSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceInnerNodesSetter.Set");
}

internal static partial class PieceInnerSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceInnerSetter.Set");
}

internal static partial class PieceKindSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceKindSetter.Set");
}

internal static partial class PieceLengthSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceLengthSetter.Set");
}

internal static partial class PieceOuterAreasSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceOuterAreasSetter.Set");
}

internal static partial class PieceOuterNodesSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceOuterNodesSetter.Set");
}

internal static partial class PieceOuterSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("PieceOuterSetter.Set");
}

internal static partial class PixelWriter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PixelWriter.Invoke");
}

internal static partial class Point2DFactory
{
    public static dynamic CreateZero(params object[] args) => throw HiddenMember.Of("Point2DFactory.CreateZero");
}

internal static partial class PointCursorReader
{
    public static dynamic GetPoint(params object[] args) => throw HiddenMember.Of("PointCursorReader.GetPoint");
}

internal static partial class PointDistanceCalculator2
{
    public static dynamic DistanceSquared(params object[] args) => throw HiddenMember.Of("PointDistanceCalculator2.DistanceSquared");
}

internal static partial class PointDistanceCalculator3
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("PointDistanceCalculator3.Invoke");
}

internal static partial class PointFactory4
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("PointFactory4.Create");
    public static dynamic ctwk(params object[] args) => throw HiddenMember.Of("PointFactory4.ctwk");
}

internal static partial class PointLoader
{
    public static dynamic Load(params object[] args) => throw HiddenMember.Of("PointLoader.Load");
    public static dynamic ctvu(params object[] args) => throw HiddenMember.Of("PointLoader.ctvu");
}

internal static partial class PointOffsetCalculator
{
    public static dynamic Offset(params object[] args) => throw HiddenMember.Of("PointOffsetCalculator.Offset");
}

internal static partial class PointXAccessor
{
    public static dynamic GetX(params object[] args) => throw HiddenMember.Of("PointXAccessor.GetX");
}

internal static partial class PointXReader2
{
    public static dynamic ReadX(params object[] args) => throw HiddenMember.Of("PointXReader2.ReadX");
}

internal static partial class PointYAccessor
{
    public static dynamic GetY(params object[] args) => throw HiddenMember.Of("PointYAccessor.GetY");
}

internal static partial class PointYReader2
{
    public static dynamic ReadY(params object[] args) => throw HiddenMember.Of("PointYReader2.ReadY");
}

internal static partial class ProfileWidthReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("ProfileWidthReader.Get");
}

internal static partial class ProjectionCalculator3
{
    public static dynamic Project(params object[] args) => throw HiddenMember.Of("ProjectionCalculator3.Project");
}

internal static partial class QuaternaryAreaGetter
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("QuaternaryAreaGetter.GetArea");
}

internal static partial class RadiusLimitReader
{
    public static dynamic GetLimit(params object[] args) => throw HiddenMember.Of("RadiusLimitReader.GetLimit");
}

internal static partial class RangeEndReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("RangeEndReader.Read");
}

internal static partial class RangeStartReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("RangeStartReader.Read");
}

internal static partial class RasterBoundsReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterBoundsReader.Invoke");
}

internal static partial class RasterColumnCounter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterColumnCounter.Invoke");
}

internal static partial class RasterExtentReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterExtentReader.Invoke");
}

internal static partial class RasterFactory
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterFactory.Invoke");
}

internal static partial class RasterFillWriter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterFillWriter.Invoke");
}

internal static partial class RasterHeightSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterHeightSetter.Invoke");
}

internal static partial class RasterOffsetReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterOffsetReader.Invoke");
}

internal static partial class RasterParamsFactory
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterParamsFactory.Invoke");
}

internal static partial class RasterRowCounter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterRowCounter.Invoke");
}

internal static partial class RasterRowsReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterRowsReader.Invoke");
}

internal static partial class RasterSizeReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterSizeReader.Invoke");
}

internal static partial class RasterWidthSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("RasterWidthSetter.Invoke");
}

internal static partial class RegionAreaCalculator
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("RegionAreaCalculator.GetArea");
}

internal static partial class ScaleSetter
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("ScaleSetter.Invoke");
}

internal static partial class SegmentPathGetter
{
    public static dynamic GetPolygons(params object[] args) => throw HiddenMember.Of("SegmentPathGetter.GetPolygons");
}

internal static partial class SegmentPointGetter
{
    public static dynamic GetHoles(params object[] args) => throw HiddenMember.Of("SegmentPointGetter.GetHoles");
}

internal static partial class SegmentPointReader
{
    public static dynamic GetContours(params object[] args) => throw HiddenMember.Of("SegmentPointReader.GetContours");
}

internal static partial class SessionFactory
{
    public static dynamic GetSupportQuality(params object[] args) => throw HiddenMember.Of("SessionFactory.GetSupportQuality");
}

internal static partial class SliceLimitReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("SliceLimitReader.Read");
}

internal static partial class SliceStepReader
{
    public static dynamic Read(params object[] args) => throw HiddenMember.Of("SliceStepReader.Read");
}

internal static partial class SmoothingPassReader
{
    public static dynamic GetPasses(params object[] args) => throw HiddenMember.Of("SmoothingPassReader.GetPasses");
}

internal static partial class SupportBranchFactory
{
    public static dynamic CreatePolygonHolder(params object[] args) => throw HiddenMember.Of("SupportBranchFactory.CreatePolygonHolder");
}

internal static partial class SupportCalculator
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("SupportCalculator.Calculate");
    public static dynamic ctxk(params object[] args) => throw HiddenMember.Of("SupportCalculator.ctxk");
}

internal static partial class SupportConfigReader
{
    public static dynamic Invoke(params object[] args) => throw HiddenMember.Of("SupportConfigReader.Invoke");
}

internal static partial class SupportDistanceCalculator2
{
    public static dynamic Calculate(params object[] args) => throw HiddenMember.Of("SupportDistanceCalculator2.Calculate");
}

internal static partial class SupportFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("SupportFactory.Create");
    public static dynamic GetSupportCrossSpacing(params object[] args) => throw HiddenMember.Of("SupportFactory.GetSupportCrossSpacing");
    public static dynamic GetSupportRegionType(params object[] args) => throw HiddenMember.Of("SupportFactory.GetSupportRegionType");
    public static dynamic GetSupportUvExtraSpacing(params object[] args) => throw HiddenMember.Of("SupportFactory.GetSupportUvExtraSpacing");
}

internal static partial class SupportPartReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportPartReader.Get");
}

internal static partial class SupportPieceFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("SupportPieceFactory.Create");
}

internal static partial class SupportTreeAnchorGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeAnchorGetter.Get");
}

internal static partial class SupportTreeAnchorSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeAnchorSetter.Set");
}

internal static partial class SupportTreeBranchGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeBranchGetter.Get");
}

internal static partial class SupportTreeBranchSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeBranchSetter.Set");
}

internal static partial class SupportTreeFlagSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeFlagSetter.Set");
}

internal static partial class SupportTreeGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeGetter.Get");
}

internal static partial class SupportTreeHeightGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeHeightGetter.Get");
}

internal static partial class SupportTreeHeightSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeHeightSetter.Set");
}

internal static partial class SupportTreeLayersGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeLayersGetter.Get");
}

internal static partial class SupportTreeLayersSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeLayersSetter.Set");
}

internal static partial class SupportTreeMotionGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeMotionGetter.Get");
}

internal static partial class SupportTreeMotionSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeMotionSetter.Set");
}

internal static partial class SupportTreeOutlineGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeOutlineGetter.Get");
}

internal static partial class SupportTreeOutlineSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeOutlineSetter.Set");
}

internal static partial class SupportTreeRadiusGetter
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("SupportTreeRadiusGetter.Get");
}

internal static partial class SupportTreeSetter
{
    public static dynamic Set(params object[] args) => throw HiddenMember.Of("SupportTreeSetter.Set");
}

internal static partial class TertiaryAreaGetter
{
    public static dynamic GetArea(params object[] args) => throw HiddenMember.Of("TertiaryAreaGetter.GetArea");
}

internal static partial class TreeGeometryAdapter
{
    public static dynamic ToClipperPaths(params object[] args) => throw HiddenMember.Of("TreeGeometryAdapter.ToClipperPaths");
    public static dynamic ToContour => throw HiddenMember.Of("TreeGeometryAdapter.ToContour");
    public static dynamic ToContours(params object[] args) => throw HiddenMember.Of("TreeGeometryAdapter.ToContours");
    public static dynamic ToPaths(params object[] args) => throw HiddenMember.Of("TreeGeometryAdapter.ToPaths");
}

internal static partial class TreeSupportAngleReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("TreeSupportAngleReader.Get");
}

internal static partial class TreeSupportStepReader
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("TreeSupportStepReader.Get");
}

internal static partial class WidthLimitReader
{
    public static dynamic GetLimit(params object[] args) => throw HiddenMember.Of("WidthLimitReader.GetLimit");
}

internal static partial class WorkspaceFactory
{
    public static dynamic Create(params object[] args) => throw HiddenMember.Of("WorkspaceFactory.Create");
}

internal static partial class LayerIndexer
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("LayerIndexer.Get");
    public static dynamic GetIndex(params object[] args) => throw HiddenMember.Of("LayerIndexer.GetIndex");
    public static dynamic GetItemCount(params object[] args) => throw HiddenMember.Of("LayerIndexer.GetItemCount");
}

internal static partial class ItemOrderKey
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("ItemOrderKey.Get");
    public static dynamic GetOrder(params object[] args) => throw HiddenMember.Of("ItemOrderKey.GetOrder");
    public static dynamic ctwy(params object[] args) => throw HiddenMember.Of("ItemOrderKey.ctwy");
}

internal static partial class LayerLongestEdge
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("LayerLongestEdge.Get");
}

internal static partial class RegionHeightValue
{
    public static dynamic Get(params object[] args) => throw HiddenMember.Of("RegionHeightValue.Get");
}

internal static partial class SupportLayerFlagChecker
{
    public static dynamic IsFlagged(params object[] args) => throw HiddenMember.Of("SupportLayerFlagChecker.IsFlagged");
}
