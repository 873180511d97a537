using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Aura.Models.Enums;
using Aura2.EntityFiller.Mask;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System.Collections.Generic;

namespace Aura2.EntityFiller.MicroLayer
{
    // The accessor classes the micro layer pieces read and write their own state through, and the
    // ones that read the session profile's cellular settings the producers are built from.
    public abstract partial class MicroLayerBase
    {
        /// <summary>
        /// The session set attached to the layer.
        /// </summary>
        protected internal static class LayerContextProvider
        {
            public static SessionSet GetSessionSet(MicroLayerBase layer) => layer.sessionSet;
            public static SessionSet GetContext(MicroLayerBase layer) => layer.sessionSet;
            public static SessionSet GetConfig(MicroLayerBase layer) => layer.sessionSet;
            public static SessionSet GetLayerContext(MicroLayerBase layer) => layer.sessionSet;
        }

        protected internal static class LayerSessionWriter
        {
            public static void Set(MicroLayerBase layer, SessionSet sessionSet) => layer.sessionSet = sessionSet;
        }

        protected internal static class InternalMaskWriter
        {
            public static void Set(MicroLayerBase layer, List<InternalMask> masks) => layer.internalMasks = masks;
        }

        protected internal static class BlockSupportMaskWriter
        {
            public static void Set(MicroLayerBase layer, List<BlockSupportMask> masks) => layer.blockSupportMasks = masks;
        }

        protected internal static class EnforceSupportWriter
        {
            public static void Set(MicroLayerBase layer, List<EnforceSupportMask> masks) => layer.enforceSupportMasks = masks;
        }

        /// <summary>
        /// The kinds of layer the micro layer carries.
        /// </summary>
        protected internal static class LayerEntityAccessor
        {
            public static LayerEntity Get(MicroLayerBase layer) => layer.SourceLayerEntity;
            public static LayerEntity GetLayerEntity(MicroLayerBase layer) => layer.SourceLayerEntity;
        }

        /// <summary>
        /// The layer's index among the micro layers.
        /// </summary>
        protected internal static class Holder2493
        {
            public static int Get(MicroLayerBase layer) => layer.layerIndex;
            public static int GetLayerIndex(MicroLayerBase layer) => layer.layerIndex;
        }

        /// <summary>
        /// The layer's height in micrometres, which the fiber producer is built for.
        /// </summary>
        protected internal static class FiberContextProvider
        {
            public static long Get(MicroLayerBase layer) => layer.absoluteZLevel;
        }

        protected internal static class GeometryHelpers
        {
            public static InfillHelperPlastic Get(UtilHelpers helpers) => helpers.InfillHelperPlastic;
            public static InfillHelperPlastic GetInfillHelper(UtilHelpers helpers) => helpers.InfillHelperPlastic;
        }

        protected internal static class CellularInfillFactory
        {
            public static ICellularInfillProducer Create(IEntityFillerFactory eff, InfillHelperPlastic infillHelper,
                InfillType infillType, double lateralGridAngle1Degree, double lateralGridAngle2Degree,
                double lateralTrianglesSideAngleDegree, double lateralHoneycombOverhangAngleDegree,
                double octahedralCellsSideAngleDegree, double octahedralCellsMinLayerOverlapPercent,
                double cuboidalCellsHeightRatio, int multiLineCount, double anchorLengthMM,
                double anchorMaximumLengthMM) =>
                eff.CreateCellularInfillProducer(infillHelper, infillType, lateralGridAngle1Degree,
                    lateralGridAngle2Degree, lateralTrianglesSideAngleDegree, lateralHoneycombOverhangAngleDegree,
                    octahedralCellsSideAngleDegree, octahedralCellsMinLayerOverlapPercent, cuboidalCellsHeightRatio,
                    multiLineCount, anchorLengthMM, anchorMaximumLengthMM);
        }

        protected internal static class FiberInfillFactory
        {
            public static IFiberInfillProducer Create(IEntityFillerFactory eff, SessionSet sessionSet,
                IEntityFillerFactory entityFillerFactory, ILayerStructFactory layerStructFactory, UtilHelpers helpers,
                long absoluteZUM, int layerIndex) =>
                eff.CreateFiberInfillProducer(sessionSet, entityFillerFactory, layerStructFactory, helpers, absoluteZUM, layerIndex);
        }

        // The session profile's cellular infill settings, in the order the producer factory takes
        // them.
        protected internal static class Holder0353
        {
            public static InfillType Get(ProfilePP profile) => profile.InfillPCellularFillType;
        }

        protected internal static class SurfaceBuilderA
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralGridAngle1Degree;
        }

        protected internal static class SurfaceBuilderB
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralGridAngle2Degree;
        }

        protected internal static class SurfaceBuilderC
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralTrianglesSideAngleDegree;
        }

        protected internal static class SurfaceBuilderD
        {
            public static double Build(ProfilePP profile) => profile.InfillPLateralHoneycombOverhangAngleDegree;
        }

        protected internal static class SurfaceBuilderE
        {
            public static double Build(ProfilePP profile) => profile.InfillPOctahedralCellsSideAngleDegree;
        }

        protected internal static class SurfaceBuilderF
        {
            public static double Build(ProfilePP profile) => profile.InfillPOctahedralCellsMinLayerOverlapPercent;
        }

        protected internal static class SurfaceBuilderG
        {
            public static double Build(ProfilePP profile) => profile.InfillPCuboidalCellsHeightRatio;
        }

        protected internal static class Holder0703
        {
            public static int Get(ProfilePP profile) => profile.InfillPCellularMultiLineCount;
        }

        protected internal static class Holder0713
        {
            public static double Get(ProfilePP profile) => profile.InfillPCellularAnchorLengthMM;
        }

        protected internal static class Holder0723
        {
            public static double Get(ProfilePP profile) => profile.InfillPCellularAnchorMaximumLengthMM;
        }

        /// <summary>
        /// Whether the profile generates fiber infill.
        /// </summary>
        protected internal static class ConditionProvider
        {
            public static bool IsEnabled(ProfilePP profile) => profile.GenerateFiberInfill;
        }
    }
}
