/*
 * Describes a prepared entity in double-precision model-path form, tied to one slot, layer and
 * height. Callers prepare it through an emitter, can look up its closest start point, then
 * generate blocks. Clones can be made at another height or cut to an area.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using System.Threading;
using Aura2.SettingsDB.Enums;
using EntityType = Aura2.SettingsDB.EntityType;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer
{
    /// <summary>
    /// Experimental ModelPathD-based prepared entity. It mirrors the legacy generation path and returns
    /// the estimated extrusion length used by the existing time calculation.
    /// </summary>
    public interface IModelPathEntityD
    {
        EntityType EntityType { get; }
        SessionSet SessionSet { get; }
        ISEMPPPlastic Slot { get; }
        long AbsoluteZUM { get; }
        int LayerIndex { get; }
        int PrintSpeed { get; }
        double FilamentPerMM { get; }

        /// <summary>
        /// The ref last point lets the entity return the position where its path ends.
        /// </summary>
        double Prepare(
            IModelPathPolygonEmitterD builder,
            ref ModelPathPointD lastPoint,
            CancellationToken cancellationToken = default);

        ModelPathPointD GetClosestStartPoint(
            ModelPathPointD lastPoint,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// The time coefficient defaults to 1.
        /// </summary>
        void GenerateBlocks(
            IModelPathPolygonEmitterD builder,
            ref ModelPathPointD currentPosition,
            double timeCoefficient = 1,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a new entity for a different height and layer index, leaving this entity as it
        /// is.
        /// </summary>
        IModelPathEntityD CloneWithZ(long absoluteZUM, int layerIndex);

        /// <summary>
        /// Takes a SurfaceGeometryD region and returns an entity limited to it.
        /// </summary>
        IModelPathEntityD TakeByArea(SurfaceGeometryD area);
    }
}
