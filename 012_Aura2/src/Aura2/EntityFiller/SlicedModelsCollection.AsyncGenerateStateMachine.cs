/*
 * Runs support generation as a hand-written async state machine. MoveNext resumes at the step
 * named by State, and each step helper either finishes synchronously and calls the next one, or
 * stores its awaiter, sets State and returns true to suspend. Control goes StartGeneration,
 * ProcessSupportResults, ProcessSupportGroups (only in IsStarted mode), then SliceLayers, whose
 * tasks end the run. The bdve object created at the start carries the generator, bounds, owner,
 * cancellation token and caches shared by every step and by the background slice tasks.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LayerPaths = System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>;

namespace Aura2.EntityFiller
{
	public partial class SlicedModelsCollection
	{
		private partial struct AsyncGenerateStateMachine : IAsyncStateMachine
		{
			/// <summary>
			/// Called once to start and again after each awaited task completes; when a helper
			/// returns true, a continuation is registered and this call must return without
			/// completing the builder.
			/// </summary>
			void IAsyncStateMachine.MoveNext()
			{
				int num = State;
				SlicedModelsCollection slicedModelsCollection = Owner;
				try
				{
					bool suspended;
					// States 0 and 1 resume after the support-results call, 2 and 3 after the
					// support-cache call, 4 and 5 after slicing; each pair differs only in which
					// helper branch suspended. Any other value starts from StartGeneration.
					switch (num)
					{
					case 0:
					case 1:
						{
							var awaiter = ResultsAwaiter;
							// The awaiter field is cleared and State reset to -1 before GetResult,
							// so a fault rethrown by GetResult reaches the catch with no stale
							// awaiter held.
							ResultsAwaiter = default;
							State = -1;
							SupportResults = awaiter.GetResult();
							suspended = ProcessSupportResults(slicedModelsCollection);
							break;
						}
					case 2:
					case 3:
						{
							var awaiter = GroupsAwaiter;
							GroupsAwaiter = default;
							State = -1;
							bdve.SupportCache = awaiter.GetResult();
							suspended = ProcessSupportGroups(slicedModelsCollection);
							break;
						}
					case 4:
					case 5:
						{
							TaskAwaiter awaiter = Awaiter;
							Awaiter = default;
							State = -1;
							// GetResult rethrows any failure or cancellation of the slicing tasks,
							// which the catch reports through the builder.
							awaiter.GetResult();
							suspended = false;
							break;
						}
					default:
						suspended = StartGeneration(slicedModelsCollection);
						break;
					}
					if (suspended)
					{
						return;
					}
				}
				catch (Exception ex)
				{
					// State -2 marks the machine finished; bdve and SupportResults are released on
					// both the failure and success paths.
					State = -2;
					bdve = null;
					SupportResults = null;
					Builder.SetException(ex);
					return;
				}
				State = -2;
				bdve = null;
				SupportResults = null;
				Builder.SetResult();
			}

			private bool StartGeneration(SlicedModelsCollection slicedModelsCollection)
			{
				// bdve is created fresh per run and shared by every later step and slice work
				// item, so these fields must be set before any task starts.
				bdve = StaticSlot195.ddqk();
				bdve.Generator = Generation;
				bdve.bdra = Bounds;
				bdve.Owner = Owner;
				bdve.CancelToken = Cancellation;
				StaticSlot055.ddfq(bdve.Generator, StringTable.GetFormatString(56782));
				// With zero groups the run completes here. It reports only the first status
				// message and slices nothing.
				if (SupportGroups.Count < 1)
				{
					return false;
				}

				// IsStarted is true only when this setting equals 1; it stays fixed for the run
				// and picks the branch in every later step.
				IsStarted = (int)SingletonHolder1297.cvgk(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)) == 1;
				Func<List<SupportLayerData>, IEnumerable<SupportLayerData>> selector = DelegateCache.Instance.FlattenSupportLayersAlt;
				Func<SupportLayerData, int> selector2 = DelegateCache.Instance.GetSupportLayerIdAlt;
				// Groups are flattened and sorted by id, e.g. [[5,2],[9]] gives [2,5,9]; in
				// IsStarted mode each layer is then passed its position in this order (2→0, 5→1,
				// 9→2).
				List<SupportLayerData> source = SupportGroups.SelectMany(selector).OrderBy(selector2).ToList();
				if (IsStarted)
				{
					for (int i = 0; i < source.Count; i++)
					{
						LayerIndexSetter.cuoa(source[i], i);
					}
				}
				else
				{
					InstanceHolder4902.czog(source);
				}
				Func<SupportLayerData, bool> predicate = DelegateCache.Instance.HasSupportLayerFlag;
				// Only layers passing HasSupportLayerFlag go to the helper, but the full
				// SupportGroups list is passed with them.
				List<SupportLayerData> subList = source.Where(predicate).ToList();
				// A progress-reporting helper also receives the generator's ReportLayerProgress as
				// callback; otherwise the plain overload runs. Both branches store into
				// ResultsAwaiter.
				IProgressReportingSupportHelperWrapper supportHelper = slicedModelsCollection.supportHelper as IProgressReportingSupportHelperWrapper;
				if (supportHelper != null)
				{
					var awaiter = StaticSlot196.ddqm(supportHelper, subList, SupportGroups, slicedModelsCollection.sessionSet, bdve.CancelToken, new Action<string, int, int>(bdve.Generator.ReportLayerProgress)).GetAwaiter();
					if (!awaiter.IsCompleted)
					{
						State = 0;
						ResultsAwaiter = awaiter;
						Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
						return true;
					}
					SupportResults = awaiter.GetResult();
				}
				else
				{
					var awaiter = StaticSlot197.ddqo(slicedModelsCollection.supportHelper, subList, SupportGroups, slicedModelsCollection.sessionSet, bdve.CancelToken).GetAwaiter();
					if (!awaiter.IsCompleted)
					{
						State = 1;
						ResultsAwaiter = awaiter;
						Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
						return true;
					}
					SupportResults = awaiter.GetResult();
				}
				return ProcessSupportResults(slicedModelsCollection);
			}

			private bool ProcessSupportResults(SlicedModelsCollection slicedModelsCollection)
			{
				if (!IsStarted)
				{
					Func<SupportLayerData, int> selector4 = DelegateCache.Instance.GetSupportLayerIndexAlt;
					// Outside IsStarted mode the groups are rebuilt as one single-layer group per
					// result key in index order, so SupportGroups now matches SupportResults
					// rather than the original grouping.
					List<SupportLayerData> list2 = SupportResults.Keys.OrderBy(selector4).ToList();
					SupportGroups.Clear();
					foreach (SupportLayerData current2 in list2)
					{
						SupportGroups.Add(new List<SupportLayerData>(1) { current2 });
					}
				}
				StaticSlot055.ddfq(bdve.Generator, StringTable.GetFormatString(56627));
				if (IsStarted)
				{
					SupportResults = StaticSlot198.ddqq(SupportResults, SingletonHolder1617.cviw(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)), BoundsA.cuhc(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)), true, new Action<int, int>(bdve.bdrh), bdve.CancelToken);
				}
				StaticSlot055.ddfq(bdve.Generator, StringTable.GetFormatString(56604));
				// SupportCache is cleared on both branches; outside IsStarted mode it stays null
				// and slicing starts directly.
				bdve.SupportCache = null;
				if (!IsStarted)
				{
					return SliceLayers(slicedModelsCollection);
				}

				IProgressReportingSupportHelperWrapper supportHelper2 = slicedModelsCollection.supportHelper as IProgressReportingSupportHelperWrapper;
				if (supportHelper2 != null)
				{
					var awaiter = StaticSlot199.ddqs(supportHelper2, SupportResults, SupportGroups, bdve.CancelToken, new Action<int, int>(bdve.bdri)).GetAwaiter();
					if (!awaiter.IsCompleted)
					{
						State = 2;
						GroupsAwaiter = awaiter;
						Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
						return true;
					}
					bdve.SupportCache = awaiter.GetResult();
				}
				else
				{
					var awaiter = StaticSlot200.ddqu(slicedModelsCollection.supportHelper, SupportResults, SupportGroups, bdve.CancelToken).GetAwaiter();
					if (!awaiter.IsCompleted)
					{
						State = 3;
						GroupsAwaiter = awaiter;
						Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
						return true;
					}
					bdve.SupportCache = awaiter.GetResult();
				}
				return ProcessSupportGroups(slicedModelsCollection);
			}

			private bool ProcessSupportGroups(SlicedModelsCollection slicedModelsCollection)
			{
				// When this setting equals 2, path pairs from all cache entries are gathered and
				// grouped by layer before ddqw; GroupBy already merges equal keys, so ToDictionary
				// sees each key once.
				if ((int)SingletonHolder1557.cvik(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)) == 2)
				{
					Func<(LayerPaths, Dictionary<SupportLayerData, (LayerPaths, LayerPaths)>), IEnumerable<KeyValuePair<SupportLayerData, (LayerPaths, LayerPaths)>>> selector3 = DelegateCache.Instance.GetPairPaths;
					Func<KeyValuePair<SupportLayerData, (LayerPaths, LayerPaths)>, SupportLayerData> pairKeySelector = DelegateCache.Instance.GetPairKey;
					Func<IGrouping<SupportLayerData, KeyValuePair<SupportLayerData, (LayerPaths, LayerPaths)>>, SupportLayerData> keySelector = DelegateCache.Instance.GetGroupKey;
					Func<IGrouping<SupportLayerData, KeyValuePair<SupportLayerData, (LayerPaths, LayerPaths)>>, (LayerPaths, LayerPaths)> valueSelector = DelegateCache.Instance.GetGroupPairPaths;
					StaticSlot201.ddqw(bdve.SupportCache.Values.SelectMany(selector3).GroupBy(pairKeySelector).ToDictionary(keySelector, valueSelector), bdve.CancelToken);
				}
				return SliceLayers(slicedModelsCollection);
			}

			private bool SliceLayers(SlicedModelsCollection slicedModelsCollection)
			{
				// Reset every run, so IsStarted mode slices with Settings null and both flags
				// false.
				bdve.Settings = null;
				bdve.bdre = false;
				bdve.IsSynchronous = false;
				if (!IsStarted)
				{
					// num4 is the first value clamped at 0, or 0 when disabled; num5 likewise,
					// except -1 copies num4. E.g. enabled values 3 and -1 give 3 and 3; values 3
					// and -4 give 3 and 0.
					int num4 = (SingletonHolder1067.cveq(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)) ? Math.Max(0, SingletonHolder1077.cves(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet))) : 0);
					int num5 = (SingletonHolder1097.cvew(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)) ? ((SingletonHolder1087.cveu(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)) == -1) ? num4 : Math.Max(0, SingletonHolder1087.cveu(SingletonHolder2975.GetSettings(slicedModelsCollection.sessionSet)))) : 0);
					bdve.bdre = num4 > 0;
					bdve.IsSynchronous = num5 > 0;
					// True only when both selectors resolve and MaterialIdResolver.dada returns
					// the same value for each.
					bool convertHomingZToPosZ = CompositeSelectorA.dacw(slicedModelsCollection.sessionSet) != null
						&& CompositeSelectorB.dacy(slicedModelsCollection.sessionSet) != null
						&& MaterialIdResolver.dada(CompositeSelectorA.dacw(slicedModelsCollection.sessionSet)) == MaterialIdResolver.dada(CompositeSelectorB.dacy(slicedModelsCollection.sessionSet));
					Func<SupportLayerData, int> selector5 = DelegateCache.Instance.GetSupportLayerIndexB;
					List<SupportLayerData> order = SupportResults.Keys.OrderBy(selector5).ToList();
					bdve.Settings = StaticSlot202.ddqy(order, SupportResults, bdve.bdre, bdve.IsSynchronous, convertHomingZToPosZ, bdve.CancelToken);
				}
				StaticSlot055.ddfq(bdve.Generator, StringTable.GetFormatString(56691));

				TaskAwaiter awaiter;
				int suspendState;
				if (IsStarted)
				{
					List<Task> list3 = new List<Task>();
					// The progress total is the group count; one Task.Run per group shares the
					// same bdve, and WhenAll waits for them all under resume state 4.
					StaticSlot162.ddnw(bdve.Generator, StringTable.GetFormatString(56782), SupportGroups.Count);
					foreach (List<SupportLayerData> group in SupportGroups)
					{
						SliceWorkItem workItem = StaticSlot203.ddra();
						workItem.State = bdve;
						workItem.SupportLayers = group;
						Task item2 = Task.Run(new Action(workItem.bdrl), workItem.State.CancelToken);
						list3.Add(item2);
					}
					awaiter = Task.WhenAll(list3).GetAwaiter();
					suspendState = 4;
				}
				else
				{
					Func<List<SupportLayerData>, IEnumerable<SupportLayerData>> selector6 = DelegateCache.Instance.FlattenSupportLayersB;
					Func<SupportLayerData, bool> predicate6 = DelegateCache.Instance.IsSupportLayerNotNull;
					Func<SupportLayerData, int> selector7 = DelegateCache.Instance.GetSupportLayerIdB;
					// Null layers are dropped and the rest sorted by id; the progress total is
					// their count, and a single task runs bdve.bdrh under resume state 5.
					bdve.SupportLayers = SupportGroups.SelectMany(selector6).Where(predicate6).OrderBy(selector7).ToList();
					StaticSlot162.ddnw(bdve.Generator, StringTable.GetFormatString(56782), bdve.SupportLayers.Count);
					awaiter = Task.Run(new Action(bdve.bdrh), bdve.CancelToken).GetAwaiter();
					suspendState = 5;
				}
				if (!awaiter.IsCompleted)
				{
					State = suspendState;
					Awaiter = awaiter;
					Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
					return true;
				}
				// A task that already completed is still checked so its failure surfaces;
				// returning false lets MoveNext complete the builder.
				awaiter.GetResult();
				return false;
			}
		}
	}
}
