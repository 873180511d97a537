/*
 * Positional record pairing a material name and extruder index with a count and material type.
 */
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public record MCData(
    string MaterialName,
    string ExtruderIndex,
    double Count,
    MaterialType MaterialType);
