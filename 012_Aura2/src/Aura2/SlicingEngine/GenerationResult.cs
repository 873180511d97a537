using Aura2.Slicer;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Aura2.SlicingEngine;

/// <summary>
/// Result of a generation run; no members of its own beyond the interface.
/// </summary>
public class GenerationResult:IGenerationResult
{
}
