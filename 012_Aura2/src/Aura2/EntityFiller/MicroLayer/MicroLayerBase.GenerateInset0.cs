/*
 * Builds the outermost wall (inset) toolpaths for each island of a micro layer and records them on
 * the layer. GenerateInset0 stops early when the entity lacks the Inset0 flag, when there are no
 * islands, or when the count from SingletonHolder3415 is zero; when Holder3623 is enabled, it
 * hands the work to JointExtruderInsetGenerator. Otherwise it walks the islands in order, using
 * either a joint plan (outer and inner family plans) or a single adaptive wall run. Results go
 * into the planned-order, connected-path and inset lists, and the helper methods below create
 * plastic layer entities. All collected insets are written as the inner outline at the end.
 */
using Aura2;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.Slicer;
using g3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
	public void GenerateInset0(CancellationToken cancellationToken = default(CancellationToken), Action? onWorkUnitCompleted = null, Action<AdaptiveWallPlanningStage>? onPlanningStageChanged = null)
	{
		// These five values are declared outside the island loop and passed by ref, so each
		// TryPlan or TryRun call sees whatever the previous island left in them.
		AdaptiveWallGenerationResult result = default(AdaptiveWallGenerationResult);
		AdaptiveWallEntityPaths adaptiveWallPaths = default(AdaptiveWallEntityPaths);
		AdaptiveWallJointFamilyPlan jointPlan = default(AdaptiveWallJointFamilyPlan);
		AdaptiveWallFamilyPlan outerPlan = default(AdaptiveWallFamilyPlan);
		AdaptiveWallFamilyPlan innerPlan = default(AdaptiveWallFamilyPlan);
		// Cancellation is checked before any layer state is changed.
		cancellationToken.ThrowIfCancellationRequested();
		// Without the Inset0 flag nothing is written, but one unit of progress is still reported.
		if (!LayerEntity.HasFlag(LayerEntity.Inset0))
		{
			onWorkUnitCompleted?.Invoke();
			return;
		}
		// The layer is marked filled before the island checks, so it stays marked even when the
		// island set turns out to be empty.
		FilledStateWriter.SetFilled(this, true);
		// When TrueAny reports no islands, the island list itself is written as the inner outline.
		if (!IslandSourceProvider.GetIslands(this).TrueAny())
		{
			InnerOutlineWriter.Write(this, IslandSourceProvider.GetIslands(this));
			onWorkUnitCompleted?.Invoke();
			return;
		}
		// perimeterCount is the distance used for the outer walls. The optimizer and the outer
		// combiners use it, while the inner plan uses offset from DistanceCalculator2.
		int perimeterCount = DistanceCalculator1.Calculate(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this)), Holder2493.Get(this));
		// A zero count skips adaptive walls entirely and writes an optimized inset order plus the
		// full mask instead.
		if (SingletonHolder3415.GetCount(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this))) == 0)
		{
			InnerOutlineWriter.Write(this, SingletonHolder5622.Convert(InsetOrderOptimizer.Optimize(IslandSourceProvider.GetIslands(this), perimeterCount, ConstantProvider.GetConstant(2))));
			FullMaskWriter.Write(this, FullMaskProvider.GetMask(this));
			onWorkUnitCompleted?.Invoke();
			return;
		}
		List<List<List<ScaledPoint>>> insets = new List<List<List<ScaledPoint>>>();
		int count = SingletonHolder3415.GetCount(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this)));
		// In the joint-extruder path, the generator fills insets and receives the progress
		// callback itself, so no progress is reported directly here.
		if (Holder3623.IsEnabled(LayerContextProvider.GetSessionSet(this)))
		{
			JointExtruderInsetGenerator.Generate(this, perimeterCount, count, insets, cancellationToken, onWorkUnitCompleted);
			InnerOutlineWriter.Write(this, insets);
			return;
		}
		int extruderIndex = ExtruderSettingsReader2.GetIndex((ExtruderPSettings)ExtruderResolver.Resolve(PlasticMaterialSelector.Select(LayerContextProvider.GetSessionSet(this))));
		int entityValue = Holder3533.Get(LayerEntity, LayerContextProvider.GetSessionSet(this));
		int secondaryExtruderIndex = ExtruderSettingsReader2.GetIndex((ExtruderPSettings)ExtruderResolver.Resolve(SecondaryPlasticSelector.Select(LayerContextProvider.GetSessionSet(this))));
		// This is decided once for all islands. It requires EvaluateEntityGate to pass and
		// Holder1723 not to be set.
		bool useJointPlan = EvaluateEntityGate(LayerEntity, Holder3523.Get(LayerEntity, LayerContextProvider.GetSessionSet(this)), count, entityValue, extruderIndex, secondaryExtruderIndex) && !Holder1723.IsSet(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this)));
		int offset = DistanceCalculator2.Calculate(SingletonHolder2975.GetSettings(LayerContextProvider.GetSessionSet(this)), Holder2493.Get(this));
		// The island list is fetched again on each pass. The index is passed to the planners and
		// to error messages.
		for (int index = 0; index < IslandSourceProvider.GetIslands(this).Count; index++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			List<List<ScaledPoint>> island = IslandSourceProvider.GetIslands(this)[index];
			if (useJointPlan)
			{
				// A failed plan aborts the whole call. Paths already appended for earlier islands
				// stay on the layer.
				if (!AdaptiveWallJointPlanner.TryPlan(this, island, perimeterCount, count, offset, entityValue, extruderIndex, InfillDensityProvider.Get(this, LayerContextProvider.GetSessionSet(this)), index, cancellationToken, onPlanningStageChanged, ref jointPlan, ref outerPlan, ref innerPlan))
				{
					throw InfillErrorFactory.Create(this, StringTable.GetFormatString(52374), index);
				}
				List<List<List<ScaledPoint>>> plannedOrder = PrintOrderBuilder.Build(SingletonHolder3466.GetSegments(FamilyPlanPathsAccessor.GetPaths(outerPlan)), SingletonHolder3496.GetSegments(FamilyPlanPathsAccessor.GetPaths(outerPlan)));
				if (plannedOrder.TrueAny())
				{
					PlannedOrderListAccessor.Get(this).AddRange(plannedOrder);
				}
				List<List<List<ScaledPoint>>> connectedPaths = InsetSegmentsCombiner.Combine(SingletonHolder3466.GetSegments(FamilyPlanPathsAccessor.GetPaths(outerPlan)), SingletonHolder3496.GetSegments(FamilyPlanPathsAccessor.GetPaths(outerPlan)), perimeterCount, island);
				// In this branch the Inset0 plastic layer is always added, whereas the single-plan
				// branch adds it only when EntityPathsCleaner.Check passes.
				AddInset0PlasticLayer(FamilyPlanPathsAccessor.GetPaths(outerPlan));
				if (connectedPaths.TrueAny())
				{
					ConnectedPathsListAccessor.Get(this).AddRange(connectedPaths);
					AreaPreparer.Prepare(this, connectedPaths, false);
				}
				List<List<List<ScaledPoint>>> outerPaths = SingletonHolder5622.Convert(FamilyPlanPathsReader.Read(outerPlan));
				// The island is written as the boundary of the outer paths with the false flag.
				// The inner write further down uses the outer paths as boundary and true.
				LayerWriter.Write(this, new List<List<List<ScaledPoint>>> { island }, outerPaths, false, EntityPathsCleaner.Check(FamilyPlanPathsAccessor.GetPaths(outerPlan)));
				if (outerPaths.TrueAny())
				{
					insets.AddRange(outerPaths);
				}
				WallPathsWriter.Write(JointPlanReader.Read(jointPlan), FamilyPlanPathsAccessor.GetPaths(innerPlan), island, offset, StringTable.GetFormatString(52474));
				// Inner plan paths get a plastic layer, segment paths and a layer write only when
				// Check passes. Otherwise only their trimmed form is recorded.
				if (EntityPathsCleaner.Check(FamilyPlanPathsAccessor.GetPaths(innerPlan)))
				{
					AddInsetXPlasticLayer(FamilyPlanPathsAccessor.GetPaths(innerPlan), LayerContextProvider.GetSessionSet(this));
					List<List<List<ScaledPoint>>> innerConnectedPaths = InsetSegmentsCombiner.Combine(SingletonHolder3466.GetSegments(FamilyPlanPathsAccessor.GetPaths(innerPlan)), SingletonHolder3496.GetSegments(FamilyPlanPathsAccessor.GetPaths(innerPlan)), offset, island);
					SegmentPathsAdder.Add(this, innerConnectedPaths);
					List<List<List<ScaledPoint>>> innerPaths = SingletonHolder5622.Convert(FamilyPlanPathsReader.Read(innerPlan));
					// Inner loops are trimmed by offset before they are written next to the outer
					// paths.
					innerPaths = LoopTrimmer.Trim(innerPaths, offset);
					TrimmedPathsWriter.Write(this, outerPaths, innerPaths);
					LayerWriter.Write(this, outerPaths, innerPaths, true, EntityPathsCleaner.Check(FamilyPlanPathsAccessor.GetPaths(innerPlan)));
				}
				else
				{
					// TrimmedPathsWriter therefore runs for every island in the joint branch, even
					// when the inner plan has nothing to write.
					TrimmedPathsWriter.Write(this, outerPaths, LoopTrimmer.Trim(FamilyPlanPathsReader.Read(innerPlan), offset));
				}
				onWorkUnitCompleted?.Invoke();
				continue;
			}
			// Single-plan branch. Its result and paths replace the ref values from the previous
			// island.
			if (!AdaptiveWallRunner.TryRun(this, island, perimeterCount, count, extruderIndex, InfillDensityProvider.Get(this, LayerContextProvider.GetSessionSet(this)), StringTable.GetFormatString(52466), index, cancellationToken, onPlanningStageChanged, ref result, ref adaptiveWallPaths))
			{
				throw InfillErrorFactory.Create(this, StringTable.GetFormatString(52466), index);
			}
			List<List<List<ScaledPoint>>> printOrder = PrintOrderBuilder.Build(SingletonHolder3466.GetSegments(adaptiveWallPaths), SingletonHolder3496.GetSegments(adaptiveWallPaths));
			if (printOrder.TrueAny())
			{
				PlannedOrderListAccessor.Get(this).AddRange(printOrder);
			}
			// With a positive entityValue, the result paths are converted directly. Otherwise
			// IntersectionFilter processes them with perimeterCount.
			List<List<List<ScaledPoint>>> wallPaths = entityValue > 0 ? SingletonHolder5622.Convert(SingletonHolder2176.GetPaths(result)) : IntersectionFilter.Filter(this, SingletonHolder2176.GetPaths(result), perimeterCount);
			LayerWriter.Write(this, new List<List<List<ScaledPoint>>> { island }, wallPaths, false, EntityPathsCleaner.Check(adaptiveWallPaths));
			if (wallPaths.TrueAny())
			{
				insets.AddRange(wallPaths);
			}
			if (EntityPathsCleaner.Check(adaptiveWallPaths))
			{
				AddInset0PlasticLayer(adaptiveWallPaths);
			}
			// Here the area is prepared before the paths are appended; the joint branch appends
			// first and then prepares.
			List<List<List<ScaledPoint>>> combinedPaths = InsetSegmentsCombiner.Combine(SingletonHolder3466.GetSegments(adaptiveWallPaths), SingletonHolder3496.GetSegments(adaptiveWallPaths), perimeterCount, island);
			if (combinedPaths.TrueAny())
			{
				AreaPreparer.Prepare(this, combinedPaths, false);
				ConnectedPathsListAccessor.Get(this).AddRange(combinedPaths);
			}
			onWorkUnitCompleted?.Invoke();
		}
		// insets holds the outer or wall paths of every island and is written once, after the
		// loop.
		InnerOutlineWriter.Write(this, insets);
	}

	/// <summary>
	/// Creates an Inset0 plastic entity and configures it with the infill density before its
	/// segment lists are read. It then appends the filtered segment groups from both path sets and
	/// keeps the entity in _insets0Plastic.
	/// </summary>
	private void AddInset0PlasticLayer(AdaptiveWallEntityPaths adaptiveWallPaths)
	{
		IInset0Plastic inset0PlasticEntity = Inset0PlasticFactory.Create(_layerStructFactory, LayerContextProvider.GetSessionSet(this), GeometryHelperResolver.Resolve(_helpers), FiberContextProvider.Get(this), Holder2493.Get(this), this);
		Inset0PlasticConfigurer.Configure(inset0PlasticEntity, InfillDensityProvider.Get(this, LayerContextProvider.GetSessionSet(this)));
		List<List<List<Segment>>> mappedInset0Toolpath = Inset0PlasticReader.GetSegments(inset0PlasticEntity);
		List<List<List<Segment>>> enumerable = SingletonHolder3466.GetSegments(adaptiveWallPaths);
		// The predicate is created on first use and stored in DelegateCache, so later calls reuse
		// the same delegate.
		Func<List<List<Segment>>, bool> func = DelegateCache.SegmentSetPredicate1;
		if (func == null)
		{
			func = DelegateCache.DelegateTargets.HasSegmentGroupsQ;
			DelegateCache.SegmentSetPredicate1 = func;
		}
		// Only groups passing the predicate are appended to the list Inset0PlasticReader returned.
		mappedInset0Toolpath.AddRange(enumerable.Where(func));
		List<List<List<Segment>>> mappedInset0ToolpathsForIroningStart = Inset0PlasticPointReader.GetSegments(inset0PlasticEntity);
		List<List<List<Segment>>> enumerable2 = SingletonHolder3496.GetSegments(adaptiveWallPaths);
		Func<List<List<Segment>>, bool> func2 = DelegateCache.SegmentSetPredicate2;
		if (func2 == null)
		{
			func2 = DelegateCache.DelegateTargets.HasSegmentGroupsX;
			DelegateCache.SegmentSetPredicate2 = func2;
		}
		mappedInset0ToolpathsForIroningStart.AddRange(enumerable2.Where(func2));
		// The list is created lazily, on the first entity added.
		if (_insets0Plastic == null)
		{
			_insets0Plastic = new List<IInset0Plastic>();
		}
		_insets0Plastic.Add(inset0PlasticEntity);
	}

	/// <summary>
	/// Works like AddInset0PlasticLayer but takes the session set from the caller. It configures
	/// the entity with the planning stage and completes it before appending segments. The entity is
	/// then registered through AddMacroTemplate with the _insetsXPlastic field by ref.
	/// </summary>
	private void AddInsetXPlasticLayer(AdaptiveWallEntityPaths adaptiveWallPaths, SessionSet sessionSet)
	{
		IInsetXPlastic insetXPlasticEntity = InsetPlasticFactory.Create(_layerStructFactory, sessionSet, GeometryHelperResolver.Resolve(_helpers), FiberContextProvider.Get(this), Holder2493.Get(this));
		InsetPlasticConfigurer.Configure(insetXPlasticEntity, PlanningStageHandler.Get(this, sessionSet));
		InsetPlasticFinalizer.Complete(insetXPlasticEntity, true);
		List<List<List<Segment>>> mappedInsetXWalls = InsetSegmentsA.GetSegments(insetXPlasticEntity);
		List<List<List<Segment>>> enumerable = SingletonHolder3466.GetSegments(adaptiveWallPaths);
		// Both predicates here are cached the same way as in AddInset0PlasticLayer, in their own
		// DelegateCache fields.
		Func<List<List<Segment>>, bool> func = DelegateCache.SegmentSetPredicate3;
		if (func == null)
		{
			func = DelegateCache.DelegateTargets.HasSegmentGroupsY;
			DelegateCache.SegmentSetPredicate3 = func;
		}
		mappedInsetXWalls.AddRange(enumerable.Where(func));
		List<List<List<Segment>>> mappedInsetXSecondary = InsetSecondarySource.GetSegments(insetXPlasticEntity);
		List<List<List<Segment>>> enumerable2 = SingletonHolder3496.GetSegments(adaptiveWallPaths);
		Func<List<List<Segment>>, bool> func2 = DelegateCache.SegmentSetPredicate4;
		if (func2 == null)
		{
			func2 = DelegateCache.DelegateTargets.HasSegmentGroupsZ;
			DelegateCache.SegmentSetPredicate4 = func2;
		}
		mappedInsetXSecondary.AddRange(enumerable2.Where(func2));
		this.AddMacroTemplate(ref _insetsXPlastic, insetXPlasticEntity, sessionSet);
	}

	/// <summary>
	/// Returns true only when the Inset0 flag is set, isEnabled holds, count and value are
	/// positive, first is positive and first equals second. For example, count 3, value 1, first 2
	/// and second 2 give true; first 0 and second 0 give false; first 1 and second 2 give false.
	/// The callers' int extruder indexes widen to long here.
	/// </summary>
	internal static bool EvaluateEntityGate(LayerEntity layerEntity, bool isEnabled, int count, int value, long first, long second)
	{
		if (layerEntity.HasFlag(LayerEntity.Inset0) && isEnabled && count > 0)
		{
			if (value <= 0)
			{
				return false;
			}
			if (first <= 0)
			{
				return false;
			}
			return first == second;
		}
		return false;
	}

	/// <summary>
	/// Reads the settings for the session set through SingletonHolder2975 and
	/// SessionSettingsReader, then returns the validator's verdict on them.
	/// </summary>
	internal static bool IsSessionSetValid(SessionSet sessionSet)
	{
		return SessionSettingsValidator.IsValid(SessionSettingsReader.Read(SingletonHolder2975.GetSettings(sessionSet)));
	}
}
