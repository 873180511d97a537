/*
 * Holds an avoidance type, a seed and four avoidance switches as one immutable value.
 */
using Aura2.EntityFiller;

internal readonly record struct TreeAvoidanceOptions(
    OrganicTreeAvoidanceType AvoidanceType,
    long Seed,
    bool AvoidTrunks,
    bool AvoidCanopy,
    bool AvoidRoots,
    bool AvoidWater);
