/*
 * Two internal enums numbered from 0, so Invalid and Slow are their defaults.
 */
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    internal enum OrganicTreeLineStatus
    {
        Invalid,
        ToModel,
        ToModelGracious,
        ToModelGraciousSafe,
        ToBuildplate,
        ToBuildplateSafe,
    }

    internal enum OrganicTreeAvoidanceType
    {
        Slow,
        FastSafe,
        Fast,
    }
}
