/*
 * Splits and checks support areas for each layer and fills top-contact areas, as static helpers on
 * SupportHelper. SPLIT_MAIN_SUPPORT_OL only forwards its arguments to InstanceHolder3752.czfk.
 * VALIDATE_SUPPORT_AGAINST_BOSSES_AND_CULL_IN_PARALLEL walks the layer list from last to first. It
 * folds boss shapes into two running path sets, rebuilds each layer's SupportMicroLayerAreas from
 * two bucket results, and collects the bosses returned by InstanceHolder3752.cznc. FillTopContact
 * starts one task for each layer except the last, awaits them all, then merges each result into
 * the layer whose index the task returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Clipper2Lib;
using g3;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
	/// <summary>
	/// Passes ConstantProvider.GetConstant(0) as the NormalSupportStyle, so callers cannot choose
	/// the style; every other argument is forwarded unchanged and in the same order.
	/// </summary>
	private static async Task<List<PathLayout>> SPLIT_MAIN_SUPPORT_OL(List<(SupportLayerData, SupportMicroLayerAreas)> layerAreasByNozzle, IReadOnlyList<PathLayout> layerBossHoles, CancellationToken Token, long ProtectionMarginGapMicrons, long SideSupportGapMicrons, double SupportDensity, bool alternatingInterfaceDirection, long InterfaceLayerGap, int totalNozzles, long AlternateSupportNozzleBlock, int AlternateSupportSkippedLayers, bool useStencilExposures)
	{
		return await InstanceHolder3752.czfk(layerAreasByNozzle, layerBossHoles, Token, ProtectionMarginGapMicrons, SideSupportGapMicrons, SupportDensity, (global::Aura2.Aura.Models.Enums.NormalSupportStyle)ConstantProvider.GetConstant(0), alternatingInterfaceDirection, InterfaceLayerGap, totalNozzles, AlternateSupportNozzleBlock, AlternateSupportSkippedLayers, useStencilExposures);
	}

	private static async Task<List<PathLayout>> VALIDATE_SUPPORT_AGAINST_BOSSES_AND_CULL_IN_PARALLEL(List<(SupportLayerData, SupportMicroLayerAreas)> layerAreasByNozzle, IReadOnlyList<PathLayout> layerBossHoles, int totalNozzles, long PortableMIllingToolTraceWidth, CancellationToken Token, bool multilayerCenteredProtection, long multilayerCenteredOverlap, int count, bool fast, long ProtectionMarginGapMicrons, long SideSupportGapMicrons, double SupportDensity, global::Aura2.Aura.Models.Enums.NormalSupportStyle Style)
	{
		// Null lists and a non-positive nozzle count or trace width are rejected before any work;
		// count, fast and the other numeric arguments are not checked here.
		ArgumentNullException.ThrowIfNull(layerAreasByNozzle, "layerAreasByNozzle");
		ArgumentNullException.ThrowIfNull(layerBossHoles, "layerBossHoles");
		if (totalNozzles <= 0)
		{
			throw new ArgumentOutOfRangeException("totalNozzles");
		}
		if (PortableMIllingToolTraceWidth <= 0)
		{
			throw new ArgumentOutOfRangeException("PortableMIllingToolTraceWidth");
		}
		// Two orderings of the same bosses: collidingBosses, by descending GetIslandSortKey, is
		// consumed through a forward-only cursor, while orderedBosses, by ascending
		// GetIslandGroupKey, goes to cznc whole.
		List<PathLayout> collidingBosses = layerBossHoles.OrderByDescending<PathLayout, int>(DelegateCache2.Instance.GetIslandSortKey).ToList();
		List<PathLayout> orderedBosses = layerBossHoles.OrderBy<PathLayout, int>(DelegateCache2.Instance.GetIslandGroupKey).ToList();
		// The cursor only moves forward, so each boss is folded into the running shapes at most
		// once across the whole loop.
		int firstApplicableBoss = 0;
		Paths64 cumulativeXYExpansionShapes = PathFactory2.cevu();
		Paths64 cumulativeXYContractionWithProtection = PathFactory2.cevu();
		List<PathLayout> culledBossHoles = new List<PathLayout>();
		// Walks from the last entry to the first, so at entry i the running shapes hold the
		// buckets computed for entry i+1 plus any bosses added since.
		for (int i = layerAreasByNozzle.Count - 1; i >= 0; i--)
		{
			Token.ThrowIfCancellationRequested();
			var (data, layerAreas) = layerAreasByNozzle[i];
			// Adds bosses while ctwy of the boss is at least ctvm of this layer; the loop stops at
			// the first boss that fails the test, even if a later boss would pass.
			while (firstApplicableBoss < collidingBosses.Count && ItemOrderKey.ctwy(collidingBosses[firstApplicableBoss]) >= LayerCountReader2.ctvm(data))
			{
				PathLayout boss = collidingBosses[firstApplicableBoss++];
				cumulativeXYExpansionShapes = PathUnion.cttu(cumulativeXYExpansionShapes, PathConverter3.cttg(PathSegmentA.cuna(boss)));
				cumulativeXYContractionWithProtection = PathUnion.cttu(cumulativeXYContractionWithProtection, PathConverter3.cttg(PathSegmentB.cunc(boss)));
			}
			// These snapshots are stored on layerAreas as bounds and serve as the source and mask
			// for the two bucket calculations below.
			Paths64 localDifferenceSource = FillOrEmpty.ctym(cumulativeXYExpansionShapes);
			Paths64 localDifferenceMask = FillOrEmpty.ctym(cumulativeXYContractionWithProtection);
			AreaSetter6.cupk(layerAreas, PathBoundsReader.ctti(localDifferenceSource));
			AreaSetter7.cupo(layerAreas, PathBoundsReader.ctti(localDifferenceMask));
			// The last entry has no following entry, so cznc runs only for i below Count-1; a null
			// result means no boss is culled for that entry.
			if (i + 1 < layerAreasByNozzle.Count)
			{
				PathLayout culledBoss = InstanceHolder3752.cznc(layerAreasByNozzle, i, localDifferenceSource, localDifferenceMask, orderedBosses, multilayerCenteredProtection, multilayerCenteredOverlap, totalNozzles, count, fast, PortableMIllingToolTraceWidth, Token);
				if (culledBoss != null)
				{
					culledBossHoles.Add(culledBoss);
				}
			}
			List<List<List<ScaledPoint>>> mainPath = SingletonHolder2865.byrv(GetLayerPathsFunc(data));
			List<List<List<ScaledPoint>>> list;
			// Without multilayer centered protection the layer's own areas are used, with null
			// treated as empty; with it, the main paths are used and num3 becomes constant 45
			// instead of 0.
			if (!multilayerCenteredProtection)
			{
				list = MicroAreaSource.ctug(layerAreas);
				if (list == null)
				{
					list = new List<List<List<ScaledPoint>>>();
				}
			}
			else
			{
				list = mainPath;
			}
			List<List<List<ScaledPoint>>> fullMainPath = list;
			long num3 = (multilayerCenteredProtection ? ((long)ConstantProvider.GetConstant(45)) : 0L);
			PathBuckets mainBuckets = SupportCalculator.ctxk(localDifferenceSource, PathConverter3.cttg(fullMainPath), ProtectionMarginGapMicrons, SideSupportGapMicrons, SupportDensity, Style, num3, Token);
			// The support buckets always use the main paths and constant 45, whatever
			// multilayerCenteredProtection is.
			PathBuckets supportBuckets = SupportCalculator.ctxk(localDifferenceMask, PathConverter3.cttg(mainPath), ProtectionMarginGapMicrons, SideSupportGapMicrons, SupportDensity, Style, ConstantProvider.GetConstant(45), Token);
			// Seven area slots are reset to new empty lists before the bucket results are written,
			// so no earlier content carries over.
			AreaAppender.cuku(layerAreas, new List<List<List<ScaledPoint>>>());
			AreaReplacer.cukw(layerAreas, new List<List<List<ScaledPoint>>>());
			AreaSetter.cuks(layerAreas, new List<List<List<ScaledPoint>>>());
			AreaExtender.culm(layerAreas, new List<List<List<ScaledPoint>>>());
			AreaTrimmer.culo(layerAreas, new List<List<List<ScaledPoint>>>());
			AreaFiller2.culq(layerAreas, new List<List<List<ScaledPoint>>>());
			AreaMerger.cumw(layerAreas, new List<List<List<ScaledPoint>>>());
			AreaFiller.cuee(layerAreas, PointFactory4.ctwk(mainBuckets));
			AreaCombiner.cumq(layerAreas, InstanceHolder4762.czne(mainBuckets));
			AreaOffsetSetter.cuei(layerAreas, PointFactory4.ctwk(supportBuckets));
			AreaCloner.cums(layerAreas, InstanceHolder4762.czne(supportBuckets));
			// The combined slots receive the main and support results joined through
			// Holder1632.bzzq with false.
			AreaSetter9.cuhm(layerAreas, Holder1632.bzzq(PointFactory4.ctwk(mainBuckets), PointFactory4.ctwk(supportBuckets), false));
			AreaOffsetter2.cumu(layerAreas, Holder1632.bzzq(InstanceHolder4762.czne(mainBuckets), InstanceHolder4762.czne(supportBuckets), false));
			AreaSetter8.cuho(layerAreas, AreaOuterSource.cuog(layerAreas));
			// The bucket results replace the running shapes, so the next lower-index entry starts
			// from them before adding its own bosses.
			cumulativeXYExpansionShapes = PointLoader.ctvu(mainBuckets);
			cumulativeXYContractionWithProtection = PointLoader.ctvu(supportBuckets);
		}
		// Every step above runs synchronously; awaiting a completed task adds no real asynchronous
		// work.
		await Task.CompletedTask;
		// Culled bosses are returned sorted by GetIslandOrder, not in the reverse order in which
		// they were found.
		return culledBossHoles.OrderBy<PathLayout, int>(DelegateCache2.Instance.GetIslandOrder).ToList();
	}

	/// <summary>
	/// Sets up a shared MicroAreaContext, runs one job per layer index on the thread pool, and
	/// after all jobs finish merges the two lists each job returns into that layer's areas.
	/// </summary>
	private static async Task FillTopContact(List<(SupportLayerData, SupportMicroLayerAreas)> layerAreasByNozzle, CancellationToken Token, SessionSet session)
	{
		MicroAreaContext context = InstanceHolder4772.czng();
		context.bant = layerAreasByNozzle;
		context.banv = Token;
		// An empty list returns before any settings are read.
		if (!context.bant.TrueAny())
		{
			return;
		}
		context.banu = (int)DoubleRounder.citj(InstanceHolder4782.czni(SingletonHolder2975.GetSettings(session)));
		List<Task<(int, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> list2 = new List<Task<(int, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>>();
		// The rounded value is cast to int and then clamped to zero or more.
		long convergenceLimit = Math.Max(0, (int)DoubleRounder.citj(InstanceHolder4792.cznk(SingletonHolder2975.GetSettings(session))));
		// Indices run from 0 to Count-2, so the last entry gets no task, though czno receives the
		// whole list with each index.
		for (int index = 0; index < context.bant.Count - 1; index++)
		{
			RangeContext job = InstanceHolder4802.cznm();
			job.banz = context;
			job.banw = index;
			job.bany = LayerFiller.ctua(SingletonHolder2975.GetSettings(session), LayerCountReader.ctty(job.banz.bant[job.banw].Item1));
			job.banx = InstanceHolder4812.czno(job.banz.bant, job.banw, convergenceLimit);
			// Each task runs job.baoa with the shared token; if the token is cancelled first,
			// WhenAll throws instead of returning results.
			list2.Add(Task.Run<(int, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>(job.baoa, job.banz.banv));
		}
		(int, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)[] results = await Task.WhenAll(list2);
		// Results are applied one at a time after every task has finished, and each goes to the
		// layer named by its returned index, not to num3.
		for (int num3 = 0; num3 < results.Length; num3++)
		{
			var (item, item2, item3) = results[num3];
			SupportMicroLayerAreas microLayerAreas = context.bant[item].Item2;
			AreaAppender.cuku(microLayerAreas, Holder1632.bzzq(MicroLayerAreasA.cukm(microLayerAreas), item2, false));
			AreaReplacer.cukw(microLayerAreas, Holder1632.bzzq(MicroLayerAreasB.cuko(microLayerAreas), item3, false));
			// Must follow the two writes above, because it combines the cukm and cuko values they
			// just updated.
			AreaSetter.cuks(microLayerAreas, Holder1632.bzzq(MicroLayerAreasA.cukm(microLayerAreas), MicroLayerAreasB.cuko(microLayerAreas), false));
		}
	}
}
