using Aura2.Slicer;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Aura2.SlicingEngine;

/// <summary>
/// Result of a generation run; no members of its own beyond the interface.
/// </summary>
public class GenerationResult:IGenerationResult
{
    /// <summary>
    /// Makes the result of a run from its summary and the settings it ran with; the G-code itself
    /// went to the caller's writer, so the result carries none.
    /// </summary>
    public class Builder
    {
        public IGenerationResult Build(GenerationSummary summary, RawMementoBundle mementoBundle) => new GenerationResult
        {
            SessionSet = mementoBundle?.SessionSet,
            DateTime = summary?.DateTime ?? default,
            PartMass = summary?.PartMass ?? 0,
            Time = summary?.Time ?? 0
        };
    }
}
