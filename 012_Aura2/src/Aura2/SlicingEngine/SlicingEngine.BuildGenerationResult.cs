/*
 * Turns sliced output into the final print result. BuildGenerationResult pairs each slot with its
 * print profile and blank-side configuration, runs PrepareGCode, builds per-entity print data
 * keyed by EntityType, and passes both to AddPrintInfo before wrapping the G-code in a
 * GenerationResult. BuildEntityPrintData matches each slot's settings id against the first
 * settings of every role (main, circles, solid border, support, prime tower, skirt, ironing,
 * bridge, solid base, outer border) to decide which entity types that slot feeds.
 * BuildPostProcessBlock writes a fixed G-code preamble block, and ComputeSlotCost sums a per-slot
 * consumption figure from the filament cross-section. GenerationState2 is an init-only holder for
 * session, layers and contours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Aura2.PostProcessors.Blocks;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.Slicer;

namespace Aura2.SlicingEngine
{
    public partial class SlicingEngine : ISlicingEngine,IGenerationResultBuilder
    {
		#region Print file generation

		#region Encode
		
		#region Private methods

		/// <summary>
		/// Appends one CustomText block holding the preamble to the caller's list; blocks already
		/// in the list stay ahead of the new one.
		/// </summary>
		private static void BuildPostProcessBlock(ref List<PPBlock> aBeginBlocks, bool aIsMixer)
		{
			StringBuilder subBuilder = new StringBuilder();
			CustomText beginCustomText;
			// G90 sets absolute positioning; M82 followed by M83 leaves relative extrusion as the
			// mode in effect, because the later command wins.
			subBuilder.AppendLine("G90");
			subBuilder.AppendLine("M82");
			subBuilder.AppendLine("M83");
			// G92 sets the E and A axis positions to zero, so the extrusion values that follow
			// count from a known origin.
			subBuilder.AppendLine("G92 E0 A0");
			
			// Only mixer setups get M302, the standard G-code command for allowing extrusion below
			// the minimum temperature.
			if (aIsMixer)
			{
				subBuilder.AppendLine("M302");
			} 
			
			// The whole preamble goes into a single block, so these commands are emitted together
			// and in this order.
			beginCustomText = new CustomText(subBuilder.ToString());
			aBeginBlocks.Add(beginCustomText);
		}

		#endregion

		public virtual IGenerationResult BuildGenerationResult(SessionSet sessionSet,
			string gCode,
			List<PrintLayerMacro> printLayers,
			List<PPBlock> blocks,
			List<SlotData> slotsData,
			TimeConsumption timeConsumption,
			int totalLayers,
			List<ITriangleModel> triangleModelList)
		{
			Dictionary<EntityType, EntityPrintData> printData;

			// Zip over three sequences stops at the shortest one, so 3 slots with only 2 profile
			// configurations yield 2 SlotPrintData entries. The i-th slot is paired with the i-th
			// profile and the i-th blank-side config. PrintMode() is asserted non-null with !, so
			// a null there throws NullReferenceException at GetPrintProfileConfiguration.
			List<SlotPrintData> slotsPrintData = slotsData.Zip(sessionSet.PrintMode()!.GetPrintProfileConfiguration(), sessionSet.BlankSideConfig())
														.Select(x => SlotPrintData.ToSlotPrintData(x.First, x.Second, x.Third)).ToList();
			// The G-code is rebuilt first, so print info is added to the prepared text and not to
			// the raw input.
			gCode = PrepareGCode(sessionSet, gCode, printLayers, blocks, slotsData, timeConsumption, totalLayers, triangleModelList);
			printData = BuildEntityPrintData(sessionSet, slotsData, timeConsumption);
			// AddPrintInfo needs both the zipped slot data and the entity dictionary, so both must
			// be complete before this call.
			gCode =  AddPrintInfo(gCode, slotsPrintData, printData);
			return GenerationResult.Create()
								   .WithPrintInfo(sessionSet)
								   .WithGCode(gCode);
		}

		/// <summary>
		/// Builds one entry per EntityType for the slots whose settings id matches a role's
		/// settings. Each role looks only at the first settings returned for it, and one slot may
		/// match several roles and fill entries for each. Dictionary.Add throws ArgumentException
		/// if the same entity type is added twice, for example when two slots share a matching id.
		/// entityTypesSize must contain every type that gets added, or its indexer throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<EntityType, EntityPrintData> BuildEntityPrintData(SessionSet aSessionSet, List<SlotData> aSlotsData, TimeConsumption aTimeConsumption)
		{
			Dictionary<EntityType, EntityPrintData> printData = new Dictionary<EntityType, EntityPrintData>();
			Dictionary<EntityType, EntityTypeSize> entityTypesSize = GetEntityTypesSize(aSessionSet);
			foreach (SlotData slotData in aSlotsData)
			{
                // The role lookup runs again for every slot. When a role has no settings,
                // plastic?.Id is null, and that role adds no entities as long as the slot id is
                // non-null.
                ISEMPPPlastic? plastic = aSessionSet.PlasticsPrintSettings().FirstOrDefault();
				if (plastic?.Id == slotData.PlasticEngineSettingsId)
                {
                    // The main plastic feeds brim, raft, circles and hatching. They share the
                    // material, heat distribution and total extrusion consumption, but each takes
                    // its own size and its own time from aTimeConsumption.
                    printData.Add(EntityType.Brim, GetEntityData(EntityType.Brim, plastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						plastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Brim], aTimeConsumption.BrimEntity));
					printData.Add(EntityType.Raft, GetEntityData(EntityType.Raft, plastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						plastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Raft], aTimeConsumption.Raft));
					printData.Add(EntityType.Circles, GetEntityData(EntityType.Circles, plastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						plastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Circles], aTimeConsumption.CirclesEntity));
					printData.Add(EntityType.Hatching, GetEntityData(EntityType.Hatching, plastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						plastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Hatching], aTimeConsumption.HatchingEntity));
				}
                ISEMPPPlastic? circlesPlastic = aSessionSet.CirclesPlasticsPrintSettings().FirstOrDefault();
				if (circlesPlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					// Circle outer contours use a separate settings role, so they can come from a
					// different slot than the other circle entities.
					printData.Add(EntityType.CirclesOuterContour, GetEntityData(EntityType.CirclesOuterContour, circlesPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						circlesPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.CirclesOuterContour], aTimeConsumption.CirclesOuter));
				}
                ISEMPPPlastic? solidBorderPlastic = aSessionSet.SolidBorderPlasticsPrintSettings().FirstOrDefault();
				if (solidBorderPlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					// Solid-border settings cover the largest group here, running from inner and
					// inner infill through walls and overhangs.
					printData.Add(EntityType.Inner, GetEntityData(EntityType.Inner, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Inner], aTimeConsumption.Inner));
					printData.Add(EntityType.InnerInfill, GetEntityData(EntityType.InnerInfill, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.InnerInfill], aTimeConsumption.InnerInfill));
					printData.Add(EntityType.OuterSupport, GetEntityData(EntityType.OuterSupport, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.OuterSupport], aTimeConsumption.OuterSupport));
					printData.Add(EntityType.SwingingDoors, GetEntityData(EntityType.SwingingDoors, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.SwingingDoors], aTimeConsumption.SwingingDoors));
					printData.Add(EntityType.Column, GetEntityData(EntityType.Column, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Column], aTimeConsumption.Column));
					printData.Add(EntityType.ColumnFillings, GetEntityData(EntityType.ColumnFillings, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.ColumnFillings], aTimeConsumption.ColumnFillings));
					printData.Add(EntityType.Releif, GetEntityData(EntityType.Releif, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Releif], aTimeConsumption.Releif));
					printData.Add(EntityType.Top, GetEntityData(EntityType.Top, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Top], aTimeConsumption.Top));
					printData.Add(EntityType.Bottom, GetEntityData(EntityType.Bottom, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Bottom], aTimeConsumption.Bottom));
					printData.Add(EntityType.Walls, GetEntityData(EntityType.Walls, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Walls], aTimeConsumption.Walls));
					printData.Add(EntityType.Overhangs, GetEntityData(EntityType.Overhangs, solidBorderPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Overhangs], aTimeConsumption.Overhangs));
				}
                ISEMPPPlastic? supportPlastic = aSessionSet.SupportPlasticsPrintSettings().FirstOrDefault();
				if (supportPlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					printData.Add(EntityType.MiddleByZDist, GetEntityData(EntityType.MiddleByZDist, supportPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						supportPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.MiddleByZDist], aTimeConsumption.MiddleByZDist));
				}
                ISEMPPPlastic? primeTowerPlastic = aSessionSet.PrimeTowerPlasticsPrintSettings().FirstOrDefault();
				if (primeTowerPlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					printData.Add(EntityType.PrimeTower, GetEntityData(EntityType.PrimeTower, primeTowerPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						primeTowerPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.PrimeTower], aTimeConsumption.PrimeTower));
					printData.Add(EntityType.PrimeTowerInfill, GetEntityData(EntityType.PrimeTowerInfill, primeTowerPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						primeTowerPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.PrimeTowerInfill], aTimeConsumption.PrimeTowerInfill));
					printData.Add(EntityType.PrimeTowerBrim, GetEntityData(EntityType.PrimeTowerBrim, primeTowerPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						primeTowerPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.PrimeTowerBrim], aTimeConsumption.PrimeTowerBrim));
				}
                ISEMPPPlastic? skirtPlastic = aSessionSet.SkirtPlasticsPrintSettings().FirstOrDefault();
				if (skirtPlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					printData.Add(EntityType.Skirt, GetEntityData(EntityType.Skirt, skirtPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						skirtPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Skirt], aTimeConsumption.Skirt));
				}
                ISEMPPPlastic? ironingPlastic = aSessionSet.IroningPlasticsPrintSettings().FirstOrDefault();
				if (ironingPlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					printData.Add(EntityType.Ironing, GetEntityData(EntityType.Ironing, ironingPlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						ironingPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Ironing], aTimeConsumption.Ironing));
				}
                ISEMPPPlastic? bridgePlastic = aSessionSet.BridgePlasticsPrintSettings().FirstOrDefault();
				if (bridgePlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					printData.Add(EntityType.Bridges, GetEntityData(EntityType.Bridges, bridgePlastic.GetPlasticMaterial(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						bridgePlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.Bridges], aTimeConsumption.Bridges));
				}
                // Solid base and outer border use composite settings, so their material comes from
                // GetCompositePlastic rather than GetPlasticMaterial.
                ISEMPPComposite? solidBasePart = aSessionSet.SolidBasePartsPrintSettings().FirstOrDefault();
				if (solidBasePart?.Id == slotData.PlasticEngineSettingsId)
				{
					printData.Add(EntityType.BaseContours, GetEntityData(EntityType.BaseContours, solidBasePart.GetCompositePlastic(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBasePart.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.BaseContours], aTimeConsumption.Base));
					printData.Add(EntityType.BaseHatching, GetEntityData(EntityType.BaseHatching, solidBasePart.GetCompositePlastic(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						solidBasePart.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.BaseHatching], aTimeConsumption.BaseHatching));
				}
                ISEMPPComposite? outerBorderPlastic = aSessionSet.OuterBorderPlasticsPrintSettings().FirstOrDefault();
				if (outerBorderPlastic?.Id == slotData.PlasticEngineSettingsId)
				{
					printData.Add(EntityType.OuterBorder, GetEntityData(EntityType.OuterBorder, outerBorderPlastic.GetCompositePlastic(), slotData.HeatDistribution, slotData.PlasticEngineSettingsId,
						outerBorderPlastic.GetExtrusionSettings().Consumption.Total, entityTypesSize[EntityType.OuterBorder], aTimeConsumption.OuterBorder));
				}
			}
			// Entity types whose role matched no slot are absent from the result, and an empty
			// slot list returns an empty dictionary.
			return printData;
		}

		/// <summary>
		/// Adds up, across slots, consumption times the filament cross-section, scaled by the
		/// slot's HeatDistribution percentage. Only SlotType.One and SlotType.Two slots contribute;
		/// any other slot type adds nothing.
		/// </summary>
		private static double ComputeSlotCost(List<SlotData> aSlotsData, List<ISEMPPPlastic> aPlasticPrintSettingses, List<ISEMPPComposite> aCompositePlasticPrintSettingses, CancellationToken cancellationToken)
		{
			// Starts at zero, so an empty slot list returns 0.
			var totalGrams = 0.0d;
			foreach (var slotData in aSlotsData)
			{
				// Cancellation is checked once per slot, before any lookup, so an already
				// cancelled token throws OperationCanceledException on the first slot.
				cancellationToken.ThrowIfCancellationRequested();
				if (slotData.SlotType == SlotType.One)
				{
					// First throws InvalidOperationException if no plastic settings carry the
					// slot's id.
					ISEMPPPlastic plastic = aPlasticPrintSettingses.First(plastic => plastic.Id == slotData.PlasticEngineSettingsId);
					// Circle area from diameter. For example, a diameter of 1.75 gives radius
					// 0.875, and 0.875² × π ≈ 2.405.
					double crossSection = Math.Pow(plastic.GetPlasticMaterial().Diameter.Total / 2, 2) * Math.PI;
					// Example: consumption 1000, area 2.405 and AsInt() 50 give 1000 × 2.405 × 50
					// / 100 ≈ 1202.5. The product is already a double when it is divided, so the
					// result is not truncated.
					totalGrams += plastic.GetPlasticMaterial().Consumption.Total * crossSection * slotData.HeatDistribution.AsInt() / 100;
				}

				if (slotData.SlotType == SlotType.Two)
				{
					// Composite slots are looked up in their own list, and First throws
					// InvalidOperationException when no id matches.
					ISEMPPComposite compositePlastic = aCompositePlasticPrintSettingses.First(plastic => plastic.Id == slotData.PlasticEngineSettingsId);
					double crossSection = Math.Pow(compositePlastic.GetCompositePlastic().Diameter.Total / 2, 2) * Math.PI;
					// The plastic term works as in the single-plastic case. The fiber share then
					// adds AsFiberPercentage() / 100 times the fiber consumption, with no
					// cross-section factor applied to it.
					totalGrams += compositePlastic.GetCompositePlastic().PlasticConsumption.Total * crossSection * slotData.HeatDistribution.AsInt() / 100
						+ slotData.HeatDistribution.AsFiberPercentage() / 100 * compositePlastic.GetCompositePlastic().FiberConsumption.Total;
				}
			}
			return totalGrams;
		}

		internal static void LogMessage(string aMessage)
		{
		}

		#endregion

		#endregion

		/// <summary>
		/// Immutable holder for generation state. Each property is init-only over a readonly field,
		/// so values can be set only in an object initializer and never reassigned afterwards,
		/// although the list and collection objects themselves stay mutable. Properties left out of
		/// the initializer stay null, and ContoursEnabled stays false.
		/// </summary>
		internal sealed class GenerationState2
		{
			private readonly SessionSet sessionSet;
			private readonly PrintLayersCollection printLayers;
			private readonly List<MicroLayerContours> layerContours;
			private readonly bool contoursEnabled;

			public SessionSet SessionSet
			{
				get { return sessionSet; }
				init { sessionSet = value; }
			}

			public PrintLayersCollection PrintLayers
			{
				get { return printLayers; }
				init { printLayers = value; }
			}

			public List<MicroLayerContours> LayerContours
			{
				get { return layerContours; }
				init { layerContours = value; }
			}

			public bool ContoursEnabled
			{
				get { return contoursEnabled; }
				init { contoursEnabled = value; }
			}
		}
	}
}
