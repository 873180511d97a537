/*
 * Derives slicing inputs from masks, layers and parts. One pass sizes cellular infill by session,
 * and another steps raft interface and infill angles across successive masks. A layer selector
 * picks the layer indices relevant to a solid, and two helpers turn part model bounds into scaled
 * XY bounding boxes. The last helper sorts infill types into two classes.
 */
namespace Aura2.SlicingEngine
{
	using System.Collections.Generic;
	using System.Linq;
	using Aura.Engine.Util.GeometryBasics;
	using Aura.Models;
	using Aura.Models.Entities;
	using Aura2.Aura.Engine.Util.GeometryBasics;
	using Aura2.EntityFiller;
	using Aura2.EntityFiller.Mask;
	using Aura2.Geometry;
	using Aura2.PostProcessors.Blocks;
	using Aura2.Aura.Models.Enums;
	using Aura2.SettingsDB.Enums;
	using Aura2.SettingsDB.Models;
	using Aura2.Slicer;

	public partial class SlicingEngine : ISlicingEngine, IGenerationResultBuilder
	{
		/// <summary>
		/// A null sequence is ignored; otherwise each session group is sized on its own, so one
		/// session's masks never affect another's BaseXY.
		/// </summary>
		private static void ApplyGroupedMasks(IEnumerable<InternalMask> masks)
		{
			if (masks == null)
			{
				return;
			}

			foreach (var sessionGroup in masks.GroupBy(CachedDelegates.DelegateHandlers.GetInternalMaskSessionAlt))
			{
				// Height is the largest size among flagged masks; with no flagged mask,
				// DefaultIfEmpty supplies constant 3, so that group is skipped below.
				var height = sessionGroup.Where(CachedDelegates.DelegateHandlers.HasInternalMaskFlag)
					.Select(CachedDelegates.DelegateHandlers.GetInternalMaskSize)
					.DefaultIfEmpty(ConstantProvider.GetConstant(3))
					.Max();

				if (height <= ConstantProvider.GetConstant(3))
				{
					continue;
				}

				// Every cellular lateral filler in the group gets the same BaseXY, and masks with
				// other fillers are left untouched.
				var baseXy = height / ConstantProvider.NumericConstants(9);

				foreach (var mask in sessionGroup)
				{
					var infillMask = mask.Filler as CellularInfillProducerLateral;
					if (infillMask != null)
					{
						infillMask.CellularMaskParameters.BaseXY = baseXy;
					}
				}
			}
		}

		/// <summary>
		/// Layers are sorted by key first, so First and Last pick by key order, not input order; an
		/// empty sequence makes First throw.
		/// </summary>
		private static List<int> SelectLayerIndices(SessionSet sessionSet, ITriangleModel solid, IEnumerable<LayerData> layers)
		{
			var capture = new ModelLayerCapture();
			capture.Model = solid;
			var ordered = layers.OrderBy(CachedDelegates.DelegateHandlers.GetLayerDataKeyC).ToList();
			// With no flagged layer, the lowest-keyed one is used. When not printing, the
			// highest-keyed layer passing the alternate flag is used, so at least one must pass it
			// or Last throws. Otherwise, the first layer the capture deems relevant is used.
			capture.Layer = !ordered.Any(CachedDelegates.DelegateHandlers.HasLayerDataFlag)
				? ordered.First()
				: !SingletonHolder2975.GetSettings(sessionSet).IsPrinting()
					? ordered.Last(CachedDelegates.DelegateHandlers.HasLayerDataFlagAlt)
					: ordered.FirstOrDefault(capture.IsRelevantLayerIndices);

			// The returned indices come from a second key, filtered by the same capture and sorted
			// ascending, so callers get an ordered list.
			var indices = ordered.Select(CachedDelegates.DelegateHandlers.GetLayerDataKeyD).Where(capture.IsRelevantLayerIndices).OrderBy(CachedDelegates.DelegateHandlers.IdentityAlt).ToList();
			return indices;
		}

		/// <summary>
		/// Only X and Y are gathered; Z in both corners is always constant 3.
		/// </summary>
		private BoundingBox ComputePartsBounds(List<Part> solids)
		{
			if (solids == null || solids.Count == 0)
			{
				return new BoundingBox(new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)), new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)));
			}

			// Minima start at one sentinel and maxima at another, so an untouched value shows that
			// no usable part was seen.
			double minX = ConstantProvider.NumericConstants(52);
			double minY = ConstantProvider.NumericConstants(52);
			double maxX = ConstantProvider.NumericConstants(106);
			double maxY = ConstantProvider.NumericConstants(106);

			foreach (var s in solids)
			{
				if (s?.ObjectModel() == null)
				{
					continue;
				}
				Point3D lo = s.ObjectModel().LowerBound();
				Point3D up = s.ObjectModel().UpperBound();
				if (lo == null || up == null)
				{
					continue;
				}

				if (lo.x < minX)
				{
					minX = lo.x;
				}

				if (lo.y < minY)
				{
					minY = lo.y;
				}

				if (up.x > maxX)
				{
					maxX = up.x;
				}

				if (up.y > maxY)
				{
					maxY = up.y;
				}
			}

			// Only X is tested; if no part contributed, the same degenerate box as for empty input
			// is returned.
			if (minX == ConstantProvider.NumericConstants(52) || maxX == ConstantProvider.NumericConstants(106))
			{
				return new BoundingBox(new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)), new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)));
			}

			// Model-space coordinates are scaled by NumericConstants(9) and truncated to long, so
			// fractions below one scaled unit are dropped.
			return new BoundingBox(new ScaledPoint((long)(minX * ConstantProvider.NumericConstants(9)), (long)(minY * ConstantProvider.NumericConstants(9)), ConstantProvider.GetConstant(3)), new ScaledPoint((long)(maxX * ConstantProvider.NumericConstants(9)), (long)(maxY * ConstantProvider.NumericConstants(9)), ConstantProvider.GetConstant(3)));
		}

		/// <summary>
		/// The same scaling as the multi-part version is used, but a missing model or bound yields
		/// the degenerate box directly.
		/// </summary>
		private BoundingBox ComputePartBounds(Part solid)
		{
			if (solid?.ObjectModel() == null)
			{
				return new BoundingBox(new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)), new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)));
			}
			Point3D lo = solid.ObjectModel().LowerBound();
			Point3D up = solid.ObjectModel().UpperBound();
			if (lo == null || up == null)
			{
				return new BoundingBox(new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)), new ScaledPoint(ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3)));
			}
			return new BoundingBox(new ScaledPoint((long)(lo.x * ConstantProvider.NumericConstants(9)), (long)(lo.y * ConstantProvider.NumericConstants(9)), ConstantProvider.GetConstant(3)), new ScaledPoint((long)(up.x * ConstantProvider.NumericConstants(9)), (long)(up.y * ConstantProvider.NumericConstants(9)), ConstantProvider.GetConstant(3)));
		}

		/// <summary>
		/// Angles are read once per session and then carried across that session's masks in
		/// enumeration order.
		/// </summary>
		private void ApplyGroupedMasks<T>(IEnumerable<IGrouping<SessionSet, T>> masks) where T : class, IInfillAngles
		{
			foreach (var sessionGroup in masks)
			{
				var settings = SingletonHolder2975.GetSettings(sessionGroup.Key);
				double supportBodyAngle = settings.RaftBodyAngle;
				double supportInterfaceAngle = settings.RaftInterfaceAngle;
				double printingAngle = settings.PrintingAngle;

				foreach (var maskObjects in sessionGroup)
				{
					// Each mask receives the current angles before any increment, so the first
					// mask keeps the settings' starting values.
					maskObjects.SetJsonAngle(supportBodyAngle, supportInterfaceAngle, printingAngle);
					// For example, with a starting interface angle of 45 and an increment of 90,
					// the first flagged mask gets 45 and the next gets the normalized 135.
					if (maskObjects.LayerEntity.HasFlag((LayerEntity)ConstantProvider.GetConstant(0)))
					{
						supportInterfaceAngle = AngleMath.NormalizeAngle(supportInterfaceAngle + settings.RaftInterfaceAngleIncrement);
					}

					if (maskObjects.LayerEntity.HasFlag((LayerEntity)ConstantProvider.GetConstant(18)) && settings.InfillAngleRotation.IsEnabled())
					{
						printingAngle = AngleMath.NormalizeAngle(printingAngle + settings.InfillAngleIncrement);
					}
				}
			}
		}

		/// <summary>
		/// The default value and the two types matching constants 8 and 152 give one result, and
		/// every other type gives the other.
		/// </summary>
		private static bool IsInfillCompatible(InfillType infillType)
		{
			if (infillType == default
				|| (int)infillType == ConstantProvider.GetConstant(8)
				|| (int)infillType == ConstantProvider.GetConstant(152))
			{
				return ConstantProvider.GetConstant(0) != 0;
			}

			return ConstantProvider.GetConstant(3) != 0;
		}
	}
}
