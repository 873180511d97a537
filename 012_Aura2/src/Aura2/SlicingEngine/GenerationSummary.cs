/*
 * Holds a run's timestamp, part mass and time, set only at initialization.
 */
using System;

namespace Aura2.SlicingEngine;

public sealed class GenerationSummary
{
    public DateTime DateTime { get; init; }

    public double PartMass { get; init; }

    public double Time { get; init; }
}
