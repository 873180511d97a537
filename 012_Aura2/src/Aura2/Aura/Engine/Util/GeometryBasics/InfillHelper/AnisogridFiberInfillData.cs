/*
 * Bundles a fiber infill description with the anisogrid settings (density, orientation angle,
 * angle between main ribs and a near-apex flag) into one read-only value. Every property is set
 * once in the constructor and cannot change afterwards. The constructor makes no range checks, so
 * callers must supply meaningful values.
 */
using System.Runtime.CompilerServices;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Immutable anisogrid infill fiber description.
    /// </summary>
    public readonly struct AnisogridFiberInfillData
    {
        public FiberInfillData FiberInfillData { get; }
        public int Density { get; }
        public int OrientationAngle { get; }
        public int AngleBetweenMainRibs { get; }
        public bool IsNearApex { get; }

        public AnisogridFiberInfillData(
            in FiberInfillData fiberInfillData,
            int density,
            int orientationAngle,
            int angleBetweenMainRibs,
            bool isNearApex)
        {
            FiberInfillData = fiberInfillData;
            Density = density;
            OrientationAngle = orientationAngle;
            AngleBetweenMainRibs = angleBetweenMainRibs;
            IsNearApex = isNearApex;
        }
    }
}
