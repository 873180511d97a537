using Aura2.Geometry;
using Aura2.Slicer;

namespace Aura2.EntityFiller;

/// <summary>
/// Абстракция генератора разреженного заполнения.
/// </summary>
public interface ISparseInfillProducer
{
    /// <summary>
    /// Generates sparse infill for one request.
    /// </summary>
    SparseInfillPatternResult GenerateSparseInfills(SparseInfillGenerationRequest request);
}
