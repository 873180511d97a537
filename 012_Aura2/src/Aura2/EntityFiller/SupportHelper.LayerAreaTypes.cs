/*
 * Holds the data types used by support generation, plus one helper that classifies OverhangType
 * values. The helper maps an overhang type to a flag saying whether it needs special support, and
 * to a display label. The remaining classes only carry polygon areas built from ScaledPoint, in
 * nested lists where each level adds one more grouping, and the keys and indices that tie those
 * areas to layers and cells. Apart from the helper methods and HasAnySliceArea, every member just
 * reads or writes a field. Any ordering between them is set by the code that fills and reads these
 * objects.
 */
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
	public static partial class SupportHelper
	{
		public static partial class OverhangTypeHelper
		{
			/// <summary>
			/// Returns false only for AutomaticSupport, EnforcedSupport and BlockedSupport. Every
			/// other value returns true, including None, ForcedSupport,
			/// AutomaticSupportMacroLayerOutside and AutomaticSupportOverlappingWithModel. For
			/// example, ForcedSupport fails all three comparisons and falls through to true.
			/// </summary>
			public static bool RequiresSpecialSupport(OverhangType overhangType)
			{
				if ((overhangType == OverhangType.AutomaticSupport || overhangType == OverhangType.EnforcedSupport || overhangType == OverhangType.BlockedSupport) ? true : false)
				{
					return false;
				}
				
				return true;
			}

			/// <summary>
			/// Builds a label by testing the value against seven enum members one by one and
			/// collecting the text for each match. With equality tests, a value matching one member
			/// adds one label, for example "Forced Support" for ForcedSupport.
			/// </summary>
			public static string GetDescription(OverhangType overhangType)
			{
				List<string> list = new List<string>();
				if ((overhangType == OverhangType.None) ? true : false)
				{
					list.Add("None");
				}
				if ((overhangType == OverhangType.AutomaticSupport) ? true : false)
				{
					list.Add("Auto Support");
				}
				if ((overhangType == OverhangType.AutomaticSupportMacroLayerOutside) ? true : false)
				{
					list.Add("Auto Support Macro L.O.");
				}
				if ((overhangType == OverhangType.AutomaticSupportOverlappingWithModel) ? true : false)
				{
					list.Add("Auto Support O.w.M.");
				}
				if ((overhangType == OverhangType.ForcedSupport) ? true : false)
				{
					list.Add("Forced Support");
				}
				if ((overhangType == OverhangType.EnforcedSupport) ? true : false)
				{
					list.Add("Enforced Support");
				}
				if ((overhangType == OverhangType.BlockedSupport) ? true : false)
				{
					list.Add("Blocked Support");
				}
				// A value equal to none of the seven tested members leaves the list empty and
				// yields the fixed text "Error" rather than an empty string.
				if (list.Count == 0)
				{
					return "Error";
				}
				// Join puts " / " only between entries, so a single match is returned with no
				// separator.
				return string.Join(" / ", list);
			}
		}

		public partial class SupportMicroLayerAreas
		{
			/// <summary>
			/// None of these fields has an initializer, so every area of a new
			/// SupportMicroLayerAreas is null until something assigns it. The self-supported and
			/// the two XY-distance areas are one nesting level shallower than the rest.
			/// </summary>
			private List<List<List<ScaledPoint>>> topContactArea;

			private List<List<List<ScaledPoint>>> bottomContactArea;

			private List<List<ScaledPoint>> selfSupportedArea;

			private List<List<List<ScaledPoint>>> wholeSupportArea;

			private List<List<ScaledPoint>> xyDistanceArea;

			private List<List<ScaledPoint>> nonOverlappingXyDistanceArea;

			private List<List<List<ScaledPoint>>> abovePartArea;

			private List<List<List<ScaledPoint>>> automaticTopContactArea;

			private List<List<List<ScaledPoint>>> enforcerTopContactArea;

			private List<List<List<ScaledPoint>>> automaticTopContactPrintableArea;

			private List<List<List<ScaledPoint>>> enforcerTopContactPrintableArea;

			private List<List<List<ScaledPoint>>> topContactPrintableArea;

			private List<List<List<ScaledPoint>>> gridPrintableArea;

			private List<List<List<ScaledPoint>>> gridPropagationArea;

			private List<List<List<ScaledPoint>>> automaticGridPrintableArea;

			private List<List<List<ScaledPoint>>> automaticGridPropagationArea;

			private List<List<List<ScaledPoint>>> enforcerGridPrintableArea;

			private List<List<List<ScaledPoint>>> enforcerGridPropagationArea;

			private List<List<List<ScaledPoint>>> secondaryContactArea;

			private List<List<List<ScaledPoint>>> tertiaryContactArea;

			/// <summary>
			/// Each setter stores the given list reference itself. Later changes to that list
			/// through another reference show up here too.
			/// </summary>
			public List<List<List<ScaledPoint>>> TopContactArea
			{
				get
				{
					return topContactArea;
				}
				set
				{
					topContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> BottomContactArea
			{
				get
				{
					return bottomContactArea;
				}
				set
				{
					bottomContactArea = value;
				}
			}

			public List<List<ScaledPoint>> SelfSupportedArea
			{
				get
				{
					return selfSupportedArea;
				}
				set
				{
					selfSupportedArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> WholeSupportArea
			{
				get
				{
					return wholeSupportArea;
				}
				set
				{
					wholeSupportArea = value;
				}
			}

			public List<List<ScaledPoint>> XyDistanceArea
			{
				get
				{
					return xyDistanceArea;
				}
				set
				{
					xyDistanceArea = value;
				}
			}

			public List<List<ScaledPoint>> NonOverlappingXyDistanceArea
			{
				get
				{
					return nonOverlappingXyDistanceArea;
				}
				set
				{
					nonOverlappingXyDistanceArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> AbovePartArea
			{
				get
				{
					return abovePartArea;
				}
				set
				{
					abovePartArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> AutomaticTopContactArea
			{
				get
				{
					return automaticTopContactArea;
				}
				set
				{
					automaticTopContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> EnforcerTopContactArea
			{
				get
				{
					return enforcerTopContactArea;
				}
				set
				{
					enforcerTopContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> AutomaticTopContactPrintableArea
			{
				get
				{
					return automaticTopContactPrintableArea;
				}
				set
				{
					automaticTopContactPrintableArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> EnforcerTopContactPrintableArea
			{
				get
				{
					return enforcerTopContactPrintableArea;
				}
				set
				{
					enforcerTopContactPrintableArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> TopContactPrintableArea
			{
				get
				{
					return topContactPrintableArea;
				}
				set
				{
					topContactPrintableArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> GridPrintableArea
			{
				get
				{
					return gridPrintableArea;
				}
				set
				{
					gridPrintableArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> GridPropagationArea
			{
				get
				{
					return gridPropagationArea;
				}
				set
				{
					gridPropagationArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> AutomaticGridPrintableArea
			{
				get
				{
					return automaticGridPrintableArea;
				}
				set
				{
					automaticGridPrintableArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> AutomaticGridPropagationArea
			{
				get
				{
					return automaticGridPropagationArea;
				}
				set
				{
					automaticGridPropagationArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> EnforcerGridPrintableArea
			{
				get
				{
					return enforcerGridPrintableArea;
				}
				set
				{
					enforcerGridPrintableArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> EnforcerGridPropagationArea
			{
				get
				{
					return enforcerGridPropagationArea;
				}
				set
				{
					enforcerGridPropagationArea = value;
				}
			}

			/// <summary>
			/// These two areas are internal, unlike the public ones above, so only code in the same
			/// assembly can read or replace them.
			/// </summary>
			internal List<List<List<ScaledPoint>>> SecondaryContactArea
			{
				get
				{
					return secondaryContactArea;
				}
				set
				{
					secondaryContactArea = value;
				}
			}

			internal List<List<List<ScaledPoint>>> TertiaryContactArea
			{
				get
				{
					return tertiaryContactArea;
				}
				set
				{
					tertiaryContactArea = value;
				}
			}
		}

		/// <summary>
		/// Macro-layer counterpart holding top and bottom contact areas, each with a "most"
		/// variant. All four start null until assigned.
		/// </summary>
		public class SupportMacroLayerAreas
		{
			private List<List<List<ScaledPoint>>> topContactArea;

			private List<List<List<ScaledPoint>>> mostTopContactArea;

			private List<List<List<ScaledPoint>>> bottomContactArea;

			private List<List<List<ScaledPoint>>> mostBottomContactArea;

			public List<List<List<ScaledPoint>>> TopContactArea
			{
				get
				{
					return topContactArea;
				}
				set
				{
					topContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> MostTopContactArea
			{
				get
				{
					return mostTopContactArea;
				}
				set
				{
					mostTopContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> BottomContactArea
			{
				get
				{
					return bottomContactArea;
				}
				set
				{
					bottomContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> MostBottomContactArea
			{
				get
				{
					return mostBottomContactArea;
				}
				set
				{
					mostBottomContactArea = value;
				}
			}
		}

		/// <summary>
		/// Ties two area lists to one Cell2 key.
		/// </summary>
		internal sealed class FillNode
		{
			private readonly Cell2 key;

			/// <summary>
			/// Both lists start empty, so a node built without them is never null. Field
			/// initializers run before init accessors, so a list passed at construction replaces
			/// this default, and passing null is not prevented.
			/// </summary>
			private readonly List<List<List<ScaledPoint>>> topContactAreas = new List<List<List<ScaledPoint>>>();

			private readonly List<List<List<ScaledPoint>>> bottomContactAreas = new List<List<List<ScaledPoint>>>();

			public Cell2 Key
			{
				get
				{
					return key;
				}
				init
				{
					key = value;
				}
			}

			public List<List<List<ScaledPoint>>> TopContactAreas
			{
				get
				{
					return topContactAreas;
				}
				init
				{
					topContactAreas = value;
				}
			}

			public List<List<List<ScaledPoint>>> BottomContactAreas
			{
				get
				{
					return bottomContactAreas;
				}
				init
				{
					bottomContactAreas = value;
				}
			}
		}

		/// <summary>
		/// Collects one layer's contact, whole-support and above-part areas, plus the Cell2 keys
		/// that index them.
		/// </summary>
		internal sealed class FillRegion
		{
			private readonly List<List<List<ScaledPoint>>> topContactArea = new List<List<List<ScaledPoint>>>();

			private readonly List<List<List<ScaledPoint>>> bottomContactArea = new List<List<List<ScaledPoint>>>();

			private readonly List<List<List<ScaledPoint>>> wholeSupportArea = new List<List<List<ScaledPoint>>>();

			private readonly List<List<List<ScaledPoint>>> abovePartArea = new List<List<List<ScaledPoint>>>();

			/// <summary>
			/// Being a HashSet, adding a Cell2 that is already present leaves the set unchanged.
			/// Matching relies on Cell2's equality.
			/// </summary>
			private readonly HashSet<Cell2> supportKeys = new HashSet<Cell2>();

			/// <summary>
			/// KeyedAreaMap and ExcludedKeys have getters only, so they are always these instances.
			/// Callers change their contents, not the references.
			/// </summary>
			private readonly Dictionary<Cell2, FillNode> keyedAreaMap = new Dictionary<Cell2, FillNode>();

			private readonly HashSet<Cell2> excludedKeys = new HashSet<Cell2>();

			/// <summary>
			/// Left at 0 when LayerIndex2 is not given at construction.
			/// </summary>
			private readonly int layerIndex;

			public int LayerIndex2
			{
				get
				{
					return layerIndex;
				}
				init
				{
					layerIndex = value;
				}
			}

			public List<List<List<ScaledPoint>>> TopContactArea2
			{
				get
				{
					return topContactArea;
				}
				init
				{
					topContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> BottomContactArea2
			{
				get
				{
					return bottomContactArea;
				}
				init
				{
					bottomContactArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> WholeSupportArea2
			{
				get
				{
					return wholeSupportArea;
				}
				init
				{
					wholeSupportArea = value;
				}
			}

			public List<List<List<ScaledPoint>>> AbovePartArea2
			{
				get
				{
					return abovePartArea;
				}
				init
				{
					abovePartArea = value;
				}
			}

			public HashSet<Cell2> SupportKeys
			{
				get
				{
					return supportKeys;
				}
				init
				{
					supportKeys = value;
				}
			}

			public Dictionary<Cell2, FillNode> KeyedAreaMap
			{
				get
				{
					return keyedAreaMap;
				}
			}

			public HashSet<Cell2> ExcludedKeys
			{
				get
				{
					return excludedKeys;
				}
			}
		}

		/// <summary>
		/// Links a range of indices to the support keys and areas found in it.
		/// </summary>
		internal sealed class ContactSliceInfo
		{
			private readonly List<Cell2> supportKeyList = new List<Cell2>();

			private readonly List<List<List<ScaledPoint>>> sliceAreas = new List<List<List<ScaledPoint>>>();

			/// <summary>
			/// Nothing here checks that StartIndex is at most EndIndex; both default to 0.
			/// </summary>
			private readonly int startIndex;

			private readonly int endIndex;

			public int StartIndex
			{
				get
				{
					return startIndex;
				}
				init
				{
					startIndex = value;
				}
			}

			public int EndIndex
			{
				get
				{
					return endIndex;
				}
				init
				{
					endIndex = value;
				}
			}

			public List<Cell2> SupportKeyList
			{
				get
				{
					return supportKeyList;
				}
				init
				{
					supportKeyList = value;
				}
			}

			public List<List<List<ScaledPoint>>> SliceAreas
			{
				get
				{
					return sliceAreas;
				}
				init
				{
					sliceAreas = value;
				}
			}

			/// <summary>
			/// Computed on each read rather than stored, so it reflects areas added to SliceAreas
			/// after construction. The test itself is delegated to SafeListExtension.TrueAny.
			/// </summary>
			public bool HasAnySliceArea
			{
				get
				{
					return Aura2.Aura.Engine.Util.SafeListExtension.TrueAny<List<List<ScaledPoint>>>((IEnumerable<List<List<ScaledPoint>>>)SliceAreas);
				}
			}
		}

		/// <summary>
		/// Pairs a FillNode with an integer index.
		/// </summary>
		internal sealed class RegionEntry
		{
			private readonly int index;

			private readonly FillNode region;

			public int Index
			{
				get
				{
					return index;
				}
				init
				{
					index = value;
				}
			}

			public FillNode Region
			{
				get
				{
					return region;
				}
				init
				{
					region = value;
				}
			}
		}

		/// <summary>
		/// Groups RegionEntry items under one Cell2 key and an index. The Regions list starts empty
		/// unless another is passed at construction.
		/// </summary>
		internal sealed class KeyedRegionGroup
		{
			private readonly int index;

			private readonly Cell2 key;

			private readonly List<RegionEntry> regions = new List<RegionEntry>();

			public int Index
			{
				get
				{
					return index;
				}
				init
				{
					index = value;
				}
			}

			public Cell2 Key2
			{
				get
				{
					return key;
				}
				init
				{
					key = value;
				}
			}

			public List<RegionEntry> Regions
			{
				get
				{
					return regions;
				}
				init
				{
					regions = value;
				}
			}
		}

		/// <summary>
		/// Holds two lists of layers, each one nesting level deeper than a single area list.
		/// Nothing here keeps FirstLayers and SecondLayers the same length.
		/// </summary>
		internal sealed class DualAreaLayers
		{
			private readonly List<List<List<List<ScaledPoint>>>> firstLayers = new List<List<List<List<ScaledPoint>>>>();

			private readonly List<List<List<List<ScaledPoint>>>> secondLayers = new List<List<List<List<ScaledPoint>>>>();

			public List<List<List<List<ScaledPoint>>>> FirstLayers
			{
				get
				{
					return firstLayers;
				}
				init
				{
					firstLayers = value;
				}
			}

			public List<List<List<List<ScaledPoint>>>> SecondLayers
			{
				get
				{
					return secondLayers;
				}
				init
				{
					secondLayers = value;
				}
			}
		}

		/// <summary>
		/// Pairs two area lists at the same nesting depth. Both start empty unless replaced when
		/// the object is built.
		/// </summary>
		internal sealed class PairedAreaLayers
		{
			private readonly List<List<List<ScaledPoint>>> firstAreas = new List<List<List<ScaledPoint>>>();

			private readonly List<List<List<ScaledPoint>>> secondAreas = new List<List<List<ScaledPoint>>>();

			public List<List<List<ScaledPoint>>> FirstAreas
			{
				get
				{
					return firstAreas;
				}
				init
				{
					firstAreas = value;
				}
			}

			public List<List<List<ScaledPoint>>> SecondAreas
			{
				get
				{
					return secondAreas;
				}
				init
				{
					secondAreas = value;
				}
			}
		}

		internal sealed partial class AreaLayerSnapshot
		{
			/// <summary>
			/// Unlike the lists in the other internal classes, this field has no initializer, so
			/// AreaLayers is null unless set at construction.
			/// </summary>
			private readonly List<List<List<ScaledPoint>>> areas;

			/// <summary>
			/// This field and the four long fields below are readonly and have no accessor here.
			/// They can only be assigned during construction, and without that they keep false and
			/// 0.
			/// </summary>
			private readonly bool isEnabled;

			private readonly long firstValue;

			private readonly long minY;

			private readonly long maxX;

			private readonly long fourthValue;

			public List<List<List<ScaledPoint>>> AreaLayers
			{
				get
				{
					return areas;
				}
				init
				{
					areas = value;
				}
			}
		}
	}
}
